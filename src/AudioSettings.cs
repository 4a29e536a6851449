/*
 * Binds two sliders to the static NTSound and NTMusic volumes, which persist themselves. Moving a
 * slider writes the value through at once. Opening the screen snapshots the current values so
 * ResetToLastSettings can undo changes, and ResetToDefaultSettings restores 0.7 and 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Audio settings screen handler.
/// </summary>
public class AudioSettings : MonoBehaviour
{
    private const float DEFAULT_SOUND_VOLUME = 0.7f;
    private const float DEFAULT_MUSIC_VOLUME = 0.5f;

    [SerializeField] private Slider soundSlider;
    [SerializeField] private Slider musicSlider;

    private float lastSoundVolume;
    private float lastMusicVolume;

    public void ResetToDefaultSettings()
    {
        soundSlider.value = DEFAULT_SOUND_VOLUME;
        NTSound.Volume = DEFAULT_SOUND_VOLUME;

        musicSlider.value = DEFAULT_MUSIC_VOLUME;
        NTMusic.Volume = DEFAULT_MUSIC_VOLUME;
    }

    public void ResetToLastSettings()
    {
        soundSlider.value = lastSoundVolume;
        NTSound.Volume = lastSoundVolume;

        musicSlider.value = lastMusicVolume;
        NTMusic.Volume = lastMusicVolume;
    }

    void Awake()
    {
        soundSlider.onValueChanged.AddListener((float v) => { NTSound.Volume = v; });
        musicSlider.onValueChanged.AddListener((float v) => { NTMusic.Volume = v; });
    }

    void OnEnable()
    {
        // The snapshot is retaken each time the screen opens, so a reset returns to the values it
        // opened with.
        soundSlider.value = lastSoundVolume = NTSound.Volume;
        musicSlider.value = lastMusicVolume = NTMusic.Volume;
    }
}
