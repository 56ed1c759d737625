/*
 * How many cards of one kind the player holds; saved with the profile.
 */
using System;

[Serializable]
public class CardPlayer
{
    public string NameCard;
    public int IdCard;
    public int CountCard;

    public CardPlayer(string nameCard, int idCard, int countCard)
    {
        NameCard = nameCard;
        IdCard = idCard;
        CountCard = countCard;
    }
}
