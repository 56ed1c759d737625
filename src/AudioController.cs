/*
 * Central sound manager holding one AudioSource per game sound, plus the volume each source had in
 * the scene. On Awake it records those base volumes and then applies the player's saved settings.
 * Sound and music settings scale each base volume by a slider value or zero it on mute.
 * Effects-group sources follow the sound setting, while music and the win, fail and map jingles
 * follow the music setting. Pausing mutes every AudioSource in the scene except the music, the win
 * and fail jingles, the overheat warning and the tap sound, and unpausing unmutes the same list.
 * The Play and Stop methods just start or stop a single source.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioController : Singleton<AudioController>
{
    #region Serialized Fields
    /// <summary>
    /// Each Value field is overwritten in Awake with its source's scene volume, so a number typed
    /// into the Inspector for it never takes effect.
    /// </summary>
    [SerializeField] private AudioSource _tapSound;
    [SerializeField] private float _tapSoundValue;

    [SerializeField] private AudioSource _buySound;
    [SerializeField] private float _buySoundValue;

    [SerializeField] private AudioSource _upgradeSound;
    [SerializeField] private float _upgradeSoundValue;

    [SerializeField] private AudioSource _music;
    [SerializeField] private float _musicValue;

    [SerializeField] private AudioSource _winAudioSource;
    [SerializeField] private float _winAudioSourceValue;

    [SerializeField] private AudioSource _failAudioSource;
    [SerializeField] private float _failAudioSourceValue;

    [SerializeField] private AudioSource _openBoxAudioSource;
    [SerializeField] private float _openBoxAudioSourceValue;

    [SerializeField] private AudioSource _openCardAudioSource;
    [SerializeField] private float _openCardAudioSourceValue;

    [SerializeField] private AudioSource _openMapAudioSource;
    [SerializeField] private float _openMapAudioSourceValue;

    [SerializeField] private AudioSource _winchAudioSource;
    [SerializeField] private float _winchAudioSourceValue;

    [SerializeField] private AudioSource _carTemperatureOutOfLimitsAudioSource;
    [SerializeField] private float _carTemperatureOutOfLimitsAudioSourceValue;

    [SerializeField] private AudioSource _startEvacuateCarAudioSource;
    [SerializeField] private float _startEvacuateCarAudioSourceValue;

    [SerializeField] private AudioSource _rainAudioSource;
    [SerializeField] private float _rainAudioSourceValue;

    [SerializeField] private AudioSource _sandStormAudioSource;
    [SerializeField] private float _sandStormAudioSourceValue;

    [SerializeField] private AudioSource _snowStormAudioSource;
    [SerializeField] private float _snowStormAudioSourceValue;

    [SerializeField] private AudioSource _fillFuelAudioSource;
    [SerializeField] private float _fillFuelAudioSourceValue;

    [SerializeField] private AudioSource _collectDiamondsAudioSource;
    [SerializeField] private float _collectDiamondsAudioSourceValue;
    #endregion

    /// <summary>
    /// Filled when pause starts and reused when pause ends, so the sources that get unmuted are the
    /// same ones that were muted.
    /// </summary>
    private List<AudioSource> allSourceToMute = new List<AudioSource>();
    /// <summary>
    /// Written by SetMuteFromPause but not read by anything here.
    /// </summary>
    private bool isMuteFromPause = false;


    /// <summary>
    /// Base volumes must be read before SettingSound and SettingMusic run, because those overwrite
    /// volume; in the other order the settings would scale an already scaled value. Every source
    /// field must be assigned, or Awake throws before the settings are applied.
    /// </summary>
    private void Awake()
    {
        _tapSoundValue = _tapSound.volume;
        _buySoundValue = _buySound.volume;
        _upgradeSoundValue = _upgradeSound.volume;
        _musicValue = _music.volume;
        _winAudioSourceValue = _winAudioSource.volume;
        _failAudioSourceValue = _failAudioSource.volume;
        _openBoxAudioSourceValue = _openBoxAudioSource.volume;
        _openCardAudioSourceValue = _openCardAudioSource.volume;
        _openMapAudioSourceValue = _openMapAudioSource.volume;
        _winchAudioSourceValue = _winchAudioSource.volume;
        _carTemperatureOutOfLimitsAudioSourceValue = _carTemperatureOutOfLimitsAudioSource.volume;
        _startEvacuateCarAudioSourceValue = _startEvacuateCarAudioSource.volume;
        _rainAudioSourceValue = _rainAudioSource.volume;
        _sandStormAudioSourceValue = _sandStormAudioSource.volume;
        _snowStormAudioSourceValue = _snowStormAudioSource.volume;
        _fillFuelAudioSourceValue = _fillFuelAudioSource.volume;
        _collectDiamondsAudioSourceValue = _collectDiamondsAudioSource.volume;

        SettingSound(PlayerData.SoundValue, PlayerData.SoundMute);
        SettingMusic(PlayerData.MusicValue, PlayerData.MusicMute);
    }

    /// <summary>
    /// With value false the list is not rebuilt: it unmutes what the last true call muted, and it
    /// does nothing if pause never started.
    /// </summary>
    public void SetMuteFromPause(bool value)
    {
        isMuteFromPause = value;

        if (value)
        {
            // Finds all active AudioSources in the scene, including ones on other objects, not
            // just this controller's fields.
            allSourceToMute = FindObjectsOfType<AudioSource>().ToList();
            for (int i = 0; i < allSourceToMute.Count; i++)
            {
                var item = allSourceToMute[i];
                // These five keep playing during pause, so the music, win and fail jingles,
                // overheat warning and menu taps stay audible.
                if (item.Equals(_music) || item.Equals(_failAudioSource) || item.Equals(_winAudioSource) || item.Equals(_carTemperatureOutOfLimitsAudioSource) || item.Equals(_tapSound))
                {
                    allSourceToMute.Remove(item);
                    // Stepping back after Remove keeps the next element from being skipped, e.g.
                    // removing index 2 shifts the old index 3 into 2, which the loop then checks.
                    i--;
                }
            }
        }

        foreach (var item in allSourceToMute)
        {
            // Sources destroyed while paused test as false here and are skipped.
            if (item)
            {
                item.mute = value;
            }
        }
    }

    /// <summary>
    /// Volume is base times slider, e.g. base 0.8 with soundValue 0.5 gives 0.4; mute gives 0
    /// whatever the slider is. The music, win, fail and map sources are left to SettingMusic.
    /// </summary>
    public void SettingSound(float soundValue, bool isMute)
    {
        _tapSound.volume = isMute ? 0 : _tapSoundValue * soundValue;
        _buySound.volume = isMute ? 0 : _buySoundValue * soundValue;
        _upgradeSound.volume = isMute ? 0 : _upgradeSoundValue * soundValue;

        _openBoxAudioSource.volume = isMute ? 0 : _openBoxAudioSourceValue * soundValue;
        _openCardAudioSource.volume = isMute ? 0 : _openCardAudioSourceValue * soundValue;

        _winchAudioSource.volume = isMute ? 0 : _winchAudioSourceValue * soundValue;
        _carTemperatureOutOfLimitsAudioSource.volume = isMute ? 0 : _carTemperatureOutOfLimitsAudioSourceValue * soundValue;

        _startEvacuateCarAudioSource.volume = isMute ? 0 : _startEvacuateCarAudioSourceValue * soundValue;

        _rainAudioSource.volume = isMute ? 0 : _rainAudioSourceValue * soundValue;
        _sandStormAudioSource.volume = isMute ? 0 : _sandStormAudioSourceValue * soundValue;
        _snowStormAudioSource.volume = isMute ? 0 : _snowStormAudioSourceValue * soundValue;

        _fillFuelAudioSource.volume = isMute ? 0 : _fillFuelAudioSourceValue * soundValue;

        _collectDiamondsAudioSource.volume = isMute ? 0 : _collectDiamondsAudioSourceValue * soundValue;
    }

    /// <summary>
    /// The win, fail and map jingles are grouped with music, so the music slider and mute control
    /// them too.
    /// </summary>
    public void SettingMusic(float musicValue, bool isMute)
    {
        _music.volume = isMute ? 0 : _musicValue * musicValue;
        _winAudioSource.volume = isMute ? 0 : _winAudioSourceValue * musicValue;
        _failAudioSource.volume = isMute ? 0 : _failAudioSourceValue * musicValue;

        _openMapAudioSource.volume = isMute ? 0 : _openMapAudioSourceValue * musicValue;
    }

    /// <summary>
    /// Starts the source from its clip's beginning, at whatever volume the latest settings gave it.
    /// </summary>
    public void PlayTap()
    {
        _tapSound.Play();
    }

    public void PlayBuy()
    {
        _buySound.Play();
    }

    public void PlayUpgdare()
    {
        _upgradeSound.Play();
    }

    public void PlayMusic()
    {
        _music.Play();
    }

    public void StopMusic()
    {
        _music.Stop();
    }

    public void PlayWin()
    {
        _winAudioSource.Play();
    }

    public void PlayFail()
    {
        _failAudioSource.Play();
    }

    public void PlayOpenBox()
    {
        _openBoxAudioSource.Play();
    }

    public void PlayOpenCard()
    {
        _openCardAudioSource.Play();
    }

    public void PlayMap()
    {
        _openMapAudioSource.Play();
    }

    public void PlayWinch()
    {
        _winchAudioSource.Play();
    }

    public void StopWinch()
    {
        _winchAudioSource.Stop();
    }

    public void PlayCarTemperatureOutOfLimits()
    {
        _carTemperatureOutOfLimitsAudioSource.Play();
    }

    public void PlayStartEvacuateCar()
    {
        _startEvacuateCarAudioSource.Play();
    }

    /// <summary>
    /// Weather sounds come in Play/Stop pairs, so the caller is the one that ends them.
    /// </summary>
    public void PlayRain()
    {
        _rainAudioSource.Play();
    }
    public void StopRain()
    {
        _rainAudioSource.Stop();
    }

    public void PlaySandStorm()
    {
        _sandStormAudioSource.Play();
    }
    public void StopSandStorm()
    {
        _sandStormAudioSource.Stop();
    }

    public void PlaySnowStorm()
    {
        _snowStormAudioSource.Play();
    }
    public void StopSnowStorm()
    {
        _snowStormAudioSource.Stop();
    }

    public void PlayFillFuel()
    {
        _fillFuelAudioSource.Play();
    }

    public void PlayCollectDiamonds()
    {
        _collectDiamondsAudioSource.Play();
    }
}
