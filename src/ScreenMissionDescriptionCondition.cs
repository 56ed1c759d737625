/*
 * A row for one mission condition: SetText shows the condition's wording and SetStarActive toggles
 * the object holding its filled star image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenMissionDescriptionCondition : MonoBehaviour
{
    [SerializeField] Text conditionText;
    [SerializeField] Image activeStarImage;

    public void SetText(string text)
    {
        conditionText.text = text;
    }

    public void SetStarActive(bool value)
    {
        activeStarImage.gameObject.SetActive(value);
    }
}
