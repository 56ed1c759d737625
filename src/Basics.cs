/*
 * Starts two endless yoyo tweens that move cubeA and cubeB identically.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Basics : MonoBehaviour {

    // Use this for initialization
    void Start () {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        // Relative offset of (-2,2,0); -1 loops with Yoyo bounces there and back forever.
        cubeA.DOMove(new Vector3(-2.0f, 2.0f, 0), 1.0f).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(() => cubeB.position, x => cubeB.position = x,
            new Vector3(-2, 2, 0), 1.0f).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
	
    public Transform cubeA;
    public Transform cubeB;
}
