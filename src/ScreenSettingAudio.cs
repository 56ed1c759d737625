/*
 * Lets the player set music and sound volume with scrollbars and mute each one with a toggle.
 * Every control change writes the new value to PlayerData, then the matching Update method redraws
 * the controls from PlayerData and passes volume and mute to AudioController. Enabling the screen
 * runs both updates, so the controls show the stored settings each time it opens. Music and sound
 * follow identical, separate paths.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSettingAudio : MenuWithTopPanel
{
    [Header("Text")]
    [SerializeField] private string _keyAudioSettingsLocalization;

    [Space]
    [Header("Main")]
    [SerializeField] private Text _settingNameText;
    [SerializeField] private Text _musicText;
    [SerializeField] private Text _musicValue;
    [SerializeField] private Text _soundText;
    [SerializeField] private Text _soundValue;
    [SerializeField] private Scrollbar _musicScrollbar;
    [SerializeField] private Scrollbar _soundScrollbar;
    [SerializeField] private GameObject musicScrollPanelGO;
    [SerializeField] private GameObject soundScrollPanelGO;
    [SerializeField] private string _keyMusicTextLocalization;
    [SerializeField] private string _keySoundTextLocalization;

    [SerializeField] private Toggle musicMuteToggle;
    [SerializeField] private Toggle soundMuteToggle;
    
    void Start()
    {
        base.Start();

        _settingNameText.text = LocalizationService.Instance.GetTextByKey(_keyAudioSettingsLocalization);
        _musicText.text = LocalizationService.Instance.GetTextByKey(_keyMusicTextLocalization);
        _soundText.text = LocalizationService.Instance.GetTextByKey(_keySoundTextLocalization);
        
        //Scrollbar setup
        _musicScrollbar.onValueChanged.RemoveAllListeners();
        _musicScrollbar.onValueChanged.AddListener(SetSettingMusic);

        _soundScrollbar.onValueChanged.RemoveAllListeners();
        _soundScrollbar.onValueChanged.AddListener(SetSettingSound);

        musicMuteToggle.onValueChanged.RemoveAllListeners();
        musicMuteToggle.onValueChanged.AddListener(MusicMuteToggleChanged);

        soundMuteToggle.onValueChanged.RemoveAllListeners();
        soundMuteToggle.onValueChanged.AddListener(SoundMuteToggleChanged);
    }

    private void MusicMuteToggleChanged(bool value)
    {
        PlayerData.Instance.SetMusicMute(value, true);
        UpdateMusic();
    }

    private void SoundMuteToggleChanged(bool value)
    {
        PlayerData.Instance.SetSoundMute(value, true);
        UpdateSound();
    }

    protected override void OnBackButtonClick()
    {
        gameObject.SetActive(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    private void OnEnable()
    {
        UpdateMusic();
        UpdateSound();
    }
    
    void SetSettingMusic(float musicValue)
    {
        PlayerData.Instance.SetMusicValue(musicValue, true);
        UpdateMusic();
    }

    void SetSettingSound(float soundValue)
    {
        PlayerData.Instance.SetSoundValue(soundValue, true);
        UpdateSound();
    }

    private void UpdateMusic()
    {
        // Syncs the toggle with the stored flag only when they differ; a changed isOn raises
        // MusicMuteToggleChanged, which stores the same flag and redraws once more.
        if (PlayerData.MusicMute != musicMuteToggle.isOn)
        {
            musicMuteToggle.isOn = PlayerData.MusicMute;
        }
        float value = PlayerData.MusicMute ? 0 : PlayerData.MusicValue;
        // While muted, the scrollbar and percentage keep their last values and the whole slider
        // panel is hidden below, so unmuting shows the stored volume again.
        if (!PlayerData.MusicMute)
        {
            _musicScrollbar.value = value;
            _musicScrollbar.GetComponent<Image>().fillAmount = _musicScrollbar.value;
            // The 0–1 value is scaled and rounded: 0.456 becomes 45.6, then 46, shown as 46%.
            _musicValue.text = Mathf.Round((_musicScrollbar.value * 100)) + "%";
        }
        
        

        musicScrollPanelGO.SetActive(!PlayerData.MusicMute);

        // AudioController gets the stored volume even when muted, with the mute flag passed
        // separately.
        Singleton<AudioController>.Instance.SettingMusic(PlayerData.MusicValue, PlayerData.MusicMute);
    }

    private void UpdateSound()
    {
        // Same sync as for music, here for the sound toggle and SoundMuteToggleChanged.
        if (PlayerData.SoundMute != soundMuteToggle.isOn)
        {
            soundMuteToggle.isOn = PlayerData.SoundMute;
        }

        float value = PlayerData.SoundMute ? 0 : PlayerData.SoundValue;
        if (!PlayerData.SoundMute)
        {
            _soundScrollbar.value = value;
            _soundScrollbar.GetComponent<Image>().fillAmount = _soundScrollbar.value;
            _soundValue.text = Mathf.Round((_soundScrollbar.value * 100)) + "%";
        }
        

        soundScrollPanelGO.SetActive(!PlayerData.SoundMute);

        Singleton<AudioController>.Instance.SettingSound(PlayerData.SoundValue, PlayerData.SoundMute);
    }
}
