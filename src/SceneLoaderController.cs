/*
 * Keeps one controller alive across scenes and opens the garage from anywhere. In a scene whose
 * name contains "menu", it shows the garage screen and creates the car directly. Elsewhere, it
 * stores the current car type and a flag in PlayerData and returns to the menu through
 * GameManager, leaving the menu to open the garage. It also stops the screen from sleeping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DLCSystem;

public class SceneLoaderController : Singleton<SceneLoaderController>
{
    [Header("Scene Loader")]
    public string sceneToLoadName = "Menu";

    #region Overrides

    private void Awake()
    {
        // Extra copies destroy themselves, so only the singleton instance survives scene changes.
        if (Singleton<SceneLoaderController>.Instance == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    #endregion

    #region Methods

    public void GoToGarage()
    {
        if (IsMenu) {
            MenuController.Instance.GuiController.showScreen<ScreenGarage>(false);
            MenuController.Instance.CreateCar();
        } else {
            PlayerData.carTypeForOpenGarageGui = PlayerData.CarInformation.CurrentCar.CarType;
            PlayerData.IsOpenGarageGui = true;
            GameManager.Instance.Menu();
        }
    }

    #endregion

    #region Properties

    public bool IsMenu {
        get {
            // Case-sensitive ordinal test, so only a lowercase "menu" in the scene name counts.
            return SceneManager.GetActiveScene().name.Contains("menu");
        }
    }

    #endregion

}
