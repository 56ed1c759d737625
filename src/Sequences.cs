using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DG.Tweening.Sequence s = DG.Tweening.DOTween.Sequence();
        s.Append(target.DOMoveY(2, 1));
        s.Join(target.DORotate(new Vector3(0, 135, 0), 1, DG.Tweening.RotateMode.Fast));
        s.Append(target.DOScaleY(0.2f, 1));
        s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());
        s.SetLoops(4, DG.Tweening.LoopType.Yoyo);
	}

    public Transform target;
}
