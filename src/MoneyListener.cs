/*
 * Keeps an AnimatedScore display matched to the player's gold. It subscribes to gold changes in
 * Start and unsubscribes in OnDestroy, and it resets the display to the current gold on Start and
 * on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AnimatedScore))]
public class MoneyListener : MonoBehaviour
{
    private AnimatedScore animScores;

    private void Awake()
    {
        animScores = GetComponent<AnimatedScore>();
    }

    private void Start()
    {
        PlayerData.Instance.AddChangeGoldActoin(ChangeGold);
        animScores.Init(PlayerData.Instance.Gold);
    }

    private void OnEnable()
    {
        animScores.Init(PlayerData.Instance.Gold);
    }

    private void OnDestroy()
    {
        // The bool conversion skips unsubscribing when PlayerData.Instance is gone, as it can be
        // during scene teardown.
        if (PlayerData.Instance)
        {
            PlayerData.Instance.RemoveChangeGoldActoin(ChangeGold);
        }
    }

    private void ChangeGold(int oldGold, int newGold)
    {
        if (animScores != null)
        {
            // Only the new total is used; oldGold is ignored.
            animScores.Score = newGold;
        }
    }
}
