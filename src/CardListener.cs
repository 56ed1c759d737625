/*
 * Mirrors the player's card count into a sibling AnimatedScore by listening for PlayerData card
 * changes from Start until the object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(AnimatedScore))]
public class CardListener : MonoBehaviour
{
    private AnimatedScore animScores;

    private void Awake()
    {
        animScores = GetComponent<AnimatedScore>();
    }

    private void Start()
    {
        PlayerData.Instance.AddChangeCardActoin(ChangeCard);
    }

    private void OnDestroy()
    {
        // Unsubscribing is skipped when PlayerData no longer exists.
        if (PlayerData.Instance)
        {
            PlayerData.Instance.RemoveChangeCardActoin(ChangeCard);
        }
    }

    private void ChangeCard(int oldCard, int newCard)
    {
        if (animScores != null)
        {
            animScores.Score = newCard;
        }
    }
}
