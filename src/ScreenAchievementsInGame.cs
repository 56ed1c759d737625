/*
 * Builds the achievement buttons once in Awake and refreshes their information on every enable.
 */
using UnityEngine;

public class ScreenAchievementsInGame : ScreenFromCatcher
{
    [Header("ScreenAchievementsInGame")] [SerializeField]
    private AchievementsPanel achievementsPanel;

    private void Awake()
    {
        CreateButtons();
    }

    private void Start()
    {
        // Calls the base Start explicitly, because this Start hides it.
        base.Start();
    }

    public void CreateButtons()
    {
        achievementsPanel.CreateButtons(null);
    }

    void OnEnable()
    {
        achievementsPanel.UpdateInformation();
    }
}
