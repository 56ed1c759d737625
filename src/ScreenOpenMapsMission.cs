/*
 * Plays the map transition on enable. It spawns the animation prefab registered for the mission's
 * location type, if any, and after 2.5 seconds removes it and starts loading the mission's scene
 * through the Loading screen. Outside the menu scene it first disables the game's raw image.
 */
using System.Linq;
using UnityEngine;

public class ScreenOpenMapsMission : ScreenGUI
{
    [SerializeField]
    private MapsAnimatorData[] data;

    private GameObject spawnedGO;

    private void OnEnable()
    {
        if (!Singleton<SceneLoaderController>.Instance.IsMenu)
        {
            GameManager.Instance.DisableGameRawImage();
        }
        LocationTypeEnum locationType = PlayerData.MapsConfig.MapsList.First(map => map.Location == PlayerData.LocationMission).LocationType;
        AudioController.Instance.PlayMap();

        MapsAnimatorData maData = data.FirstOrDefault(x => x.Contains(locationType));
        if (maData != null)
        {
            spawnedGO = Instantiate(maData.prefab);
        }
        LoadLevel();
    }

    private void DestroySpawnedGO()
    {
        if (spawnedGO)
        {
            Destroy(spawnedGO);
        }
    }

    public void LoadLevel()
    {
        Debug.Log("LOADD");
        // Invoke finds the method by its name string, so renaming LoadGameLevel would silently
        // stop the scene load.
        Invoke("LoadGameLevel", 2.5f);
    }

    private void LoadGameLevel()
    {
        DestroySpawnedGO();
        Debug.Log("LOADD2");
        MapConfig mapConfig = PlayerData.MapsConfig.MapsList.First(map => map.Location == PlayerData.LocationMission);
        _controller.showScreen<Loading>(false);
        _controller.showScreen<Loading>(false);
        _controller.FindScreen<Loading>().GetComponent<Loading>().LoadLevel(mapConfig.NameScene);
    }
}
