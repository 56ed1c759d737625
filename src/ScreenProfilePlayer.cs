/*
 * Shows the player profile with its achievements panel: enabling the screen refreshes the panel,
 * CreateButtons builds its buttons with a callback that refreshes the top panel's profile button,
 * and going back deletes the menu car before the base back handling.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenProfilePlayer : MenuWithTopPanel
{
    [Header("Main Achievment")]
    [SerializeField] private AchievementsPanel achievementsPanel;
   
    public void CreateButtons()
    {
        achievementsPanel.CreateButtons(() =>
        {
            topPanel.UpdateProfileButton();
        });
    }
    private void Awake()
    {
    }
    private void Start()
    {
        base.Start();
    }
    
    protected override void OnBackButtonClick()
    {
        MenuController.Instance.DeleteCar();

        base.OnBackButtonClick();
    }
    private void OnEnable()
    {
        Updateinformation();
    }

    public void Updateinformation()
    {
        achievementsPanel.UpdateInformation();
    }
}
