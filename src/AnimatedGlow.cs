/*
 * Starts a looping glow animation after a random delay.
 */
using UnityEngine;

public class AnimatedGlow : MonoBehaviour
{
    private Animator _glowAnimator;

    private void Awake()
    {
        _glowAnimator = GetComponent<Animator>();
        // A delay between 0 and 5 seconds staggers glows that appear at the same time.
        var time = UnityEngine.Random.Range(0f, 5f);
        Invoke("PlayAnimation", time);
    }

    private void PlayAnimation()
    {
        _glowAnimator.SetBool("isPlay", true);
    }
}
