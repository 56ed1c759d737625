/*
 * Shows the player's diamond count through a sibling AnimatedScore. It sets the value directly on
 * Start and OnEnable, and moves it to each new value on PlayerData diamond changes until the
 * object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AnimatedScore))]
public class DiamondListener : MonoBehaviour
{
    private AnimatedScore animScores;

    private void Awake()
    {
        animScores = GetComponent<AnimatedScore>();
    }

    private void Start()
    {
        PlayerData.Instance.AddChangeDiamondActoin(ChangeDiamond);
        animScores.Init(PlayerData.Instance.Diamond);
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so animScores is already set. Each re-enable reloads
    /// the count straight from PlayerData.
    /// </summary>
    private void OnEnable()
    {
        animScores.Init(PlayerData.Instance.Diamond);
    }

    private void OnDestroy()
    {
        if (PlayerData.Instance)
        {
            PlayerData.Instance.RemoveChangeDiamondActoin(ChangeDiamond);
        }
    }

    private void ChangeDiamond(int oldDiamond, int newDiamond)
    {
        if (animScores != null)
        {
            animScores.Score = newDiamond;
        }
    }
}
