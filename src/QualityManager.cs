/*
 * Picks a device tier from system memory, sets the texture resolution limit for it, and stores a
 * first-run graphics setting. The instance found through the singleton keeps itself across scenes;
 * any other copy destroys itself on Start. Init runs once, from Start or from the first
 * DeviceLevel read, and hooks scene loads so a registered IQualityChange listener is told the tier
 * on each new scene.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class QualityManager : Singleton<QualityManager> {
    private string keySetFirstSettings = "QualityManager.keySetFirstSettings";

    private DevicePowerLevel powerLevel;
    public DevicePowerLevel DeviceLevel {
        get {
            // Initialises on first read, so the tier is valid even before Start has run.
            if(!isInit) {
                Init();
            }

            return powerLevel; 
        }
    }

    private Action<DevicePowerLevel> onSceneLoaded;

    private IQualityChange qualityListener;

    private bool isInit;

    private void Start () {
        if(this == Singleton<QualityManager>.Instance) {
            DontDestroyOnLoad(gameObject);
            Debug.Log("Quality manager awake");
        }
        else {
            GameObject.Destroy(gameObject);
            return;
        }

        Init();
    }

    private void Init() {
        if (!isInit) {
            isInit = true;

            int memory = GetSystemMemorySize();

            // systemMemorySize is in megabytes: 2048 gives High, 1500 gives Middle, and 1024 gives
            // Low. Exactly 1600 falls to Middle and exactly 1100 to Low.
            if (memory > 1600) {
                powerLevel = DevicePowerLevel.High;
                SetupHighLevel();
            }
            else if (memory > 1100) {
                powerLevel = DevicePowerLevel.Middle;
                SetupMiddleLevel();
            }
            else {
                powerLevel = DevicePowerLevel.Low;
                SetupLowLevel();
            }

            SceneManager.sceneLoaded += OnSceneLoaded;

            Debug.Log("Current device level: " + powerLevel);

            SetFirstSettings();
        }
    }

    public void SetQualityListener(IQualityChange qualityChangeListener) {
        qualityListener = qualityChangeListener;
    }
    public bool OpenGLES3Support {
        get {
            return SystemInfo.graphicsDeviceType != GraphicsDeviceType.OpenGLES2;
        }
    }

    private int GetSystemMemorySize() {
        return SystemInfo.systemMemorySize;
    }

    private void SetupLowLevel() {
        // Each step of masterTextureLimit halves texture resolution, so 2 uses quarter-size
        // textures.
        QualitySettings.masterTextureLimit = 2;
        // The listener hears about the tier here only if it was set before Init ran.
        if (qualityListener != null) {
            qualityListener.SetupQualityLevel(DevicePowerLevel.Low);
        }
    }

    private void SetupMiddleLevel() {
        QualitySettings.masterTextureLimit = 1;
        if (qualityListener != null) {
            qualityListener.SetupQualityLevel(DevicePowerLevel.Middle);
        }
    }

    private void SetupHighLevel() {
        QualitySettings.masterTextureLimit = 0;
        if (qualityListener != null) {
            qualityListener.SetupQualityLevel(DevicePowerLevel.High);
        }
    }

    private void OnSceneLoaded(Scene newScene, LoadSceneMode loadMode) {
        if(qualityListener != null) {
            qualityListener.OnLoadScene(powerLevel);
        }
    }

    private void SetFirstSettings() {
        // The PlayerPrefs key records that defaults were written, so the player's later graphics
        // choice is never overwritten.
        if(!PlayerPrefs.HasKey(keySetFirstSettings)) {
            PlayerPrefs.SetInt(keySetFirstSettings, 1);
            switch(powerLevel){
                case DevicePowerLevel.Low:
                    PlayerData.SettingsGraphics = SettingsGraphicsEnum.Low;
                    break;
                // Middle lands here and maps to Optimal.
                default:
                    PlayerData.SettingsGraphics = SettingsGraphicsEnum.Optimal;
                    break;
                case DevicePowerLevel.High:
                    PlayerData.SettingsGraphics = SettingsGraphicsEnum.High;
                    break;
            }
            PlayerData.Instance.Save();
        }
    }
}
