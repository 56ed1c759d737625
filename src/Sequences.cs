/*
 * Builds a DOTween sequence that rises while rotating, then squashes in Y, replayed yoyo.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Sequence sequence = DOTween.Sequence();
        sequence.Append(target.DOMoveY(2, 1));
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1, RotateMode.Fast));
        sequence.Append(target.DOScaleY(0.2f, 1));
        // Duration() is 2 here, since Join adds no time, so the X move spans the whole sequence.
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());
        sequence.SetLoops(4, LoopType.Yoyo);
	}

    public Transform target;
}
