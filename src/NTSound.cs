/*
 * Registers every sound object at Awake in a static dictionary keyed by GameObject name, so static
 * helpers can play, loop, pause or stop sounds by name, and removes it again on destroy. Each
 * source's volume is the global sound Volume from PlayerPrefs, or the music Volume when
 * UseMusicVolume is set, times LocalVolume, times kLoopVolume for looping sources. The Volume
 * setter, ApplyMusicVolume and FadeLoopsVolume each recompute that product across the dictionary.
 * A lookup by a name that was never registered logs an error and returns null or false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sounds manager class
/// </summary>
[RequireComponent(typeof(AudioSource))]		
public class NTSound : MonoBehaviour
{
    /// <summary>
    /// Volume multiplier for looped sounds.
    /// </summary>
    public static float kLoopVolume = 1;
    public bool AutoPlay;
    public bool UseMusicVolume;

    [SerializeField] private float localVolume = 1;
    public bool Sound2D = true;

    /// <summary>
    /// Gets or sets the local volume.
    /// </summary>
    /// <value>The local volume.</value>
    public float LocalVolume
    {
        get
        {
            return localVolume;
        }
        set
        {
            localVolume = value;
            // Example: sound volume 0.8, local 0.5 and a looping source with kLoopVolume 0.5 give
            // 0.8 × 0.5 × 0.5 = 0.2.
            CustomAudio.volume = (UseMusicVolume ? NTMusic.Volume : Volume) *  localVolume * (CustomAudio.loop ? kLoopVolume : 1);
        }
    }

    /// <summary>
    /// Gets a value indicating whether Sound is playing
    /// </summary>
    /// <value><c>true</c> if is playing; otherwise, <c>false</c>.</value>
    public bool IsPlaying
    {
        get
        {
            return CustomAudio.isPlaying;
        }
    }

    private AudioSource customAudio;
    /// <summary>
    /// Источник звука
    /// </summary>
    public AudioSource CustomAudio
    {
        get
        {
            if (customAudio == null)
            {
                customAudio = GetComponent<AudioSource>();
            }
            return customAudio;
        }
    }
		
    /// <summary>
    /// This dictionary contains reference of all sounds in the scene
    /// key: name of sound gameobject, value: NTSound
    /// </summary>
    static Dictionary<string, NTSound> dictionary;
    /// <summary>
    /// get NTSound by name from dictionary
    /// </summary>
    /// <returns>The sound.</returns>
    /// <param name="name">Key name.</param>
    public static NTSound GetSound(string name)
    {
        // Throws if no NTSound has awoken yet, since the dictionary is only created in Awake.
        if (!dictionary.ContainsKey(name))
        {
            Debug.LogError("NTSound " + name + " not found in scene!");
            return null;
        }
        return dictionary[name];
    }

    #region Static play/pause methods

    /// <summary>
    /// Play specified Sound with delay.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void PlaySound(string name, float delay, bool oneShot = true)
    {
        // The name is checked now, but the lookup runs again when the delay ends, so a sound
        // destroyed in the meantime logs an error at that point.
        if (dictionary.ContainsKey(name))
            LeanTween.delayedCall(delay, () => PlaySound(name, oneShot));
        else
            Debug.LogError ("Can't play sound with delay: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Play specified Sound with option - use OneShoot playback
    /// <param name="name">name of sound to play</param>
    /// <param name="oneShot">OneShot - can't loop </param>
    /// </summary>
		
    public static void PlaySound(string name, bool oneShot = true)
    {
        NTSound sound = GetSound(name);
        if (sound)
        {
            if (oneShot)
                sound.PlayOneShot();
            else
                sound.Play();
        }
        else
            Debug.LogError("Can't play sound: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Stops specified Sound.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void StopSound(string name)
    {
        NTSound sound = GetSound(name);
        if (sound)
        {
            sound.Stop();
        }
        else
            Debug.LogError("Can't stop sound: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Play specified Sound loop
    /// </summary>
    /// <param name="name">Name.</param>
    public static void PlayLoop(string name, float delay = 0)
    {
        NTSound snd = GetSound(name);
        if (snd)
        {
            // With a delay, the playing check runs when the delay ends, so a loop already started
            // by then is not restarted.
            if (delay > 0)
            {
                LeanTween.delayedCall(delay, () =>
                {
                    if (!snd.CustomAudio.isPlaying)
                        snd.PlayLoop();
                });
            }
            else if (!snd.CustomAudio.isPlaying)
                snd.PlayLoop();
        }
        else
            Debug.LogError("Can't play loop: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Pauses the sound.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void PauseSound(string name) 
    {
        NTSound snd = GetSound(name);
        if (snd)
        {
            snd.CustomAudio.Pause();
        }
        else
            Debug.LogError("Can't pause sound: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// UnPausing the specified name.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void UnPauseSound(string name) 
    {
        NTSound snd = GetSound(name);
        if (snd)
        {
            snd.CustomAudio.UnPause();
        }
        else
            Debug.LogError("Can't unpause sound: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Stops the loop.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void StopLoop(string name)
    {
        NTSound snd = GetSound(name);
        if (snd)
        {
            // Clearing loop first also takes the source out of reach of the all-loops helpers,
            // which select by the loop flag.
            snd.CustomAudio.loop = false;
            snd.Stop();
        }
        else
            Debug.LogError("Can't stop sound: NTSound " + name + " not found in scene!");
    }
    /// <summary>
    /// Determines whether sound is playing.
    /// </summary>
    /// <returns><c>true</c> if this sound is playing; otherwise, <c>false</c>.</returns>
    /// <param name="name">Name.</param>
    public static bool IsSoundPlaying(string name)
    {
        NTSound snd = GetSound(name);
        if (snd)
        {
            return snd.CustomAudio.isPlaying;
        }
        Debug.LogError("Can't define if sound is playing: NTSound " + name + " not found in scene!");
        return false;
    }

    #endregion

    /// <summary>
    /// Volume of the Sound.
    /// </summary>
    public static float Volume 
    {
        // Defaults to full volume until a value has been saved.
        get { return PlayerPrefs.GetFloat("sound_volume", 1f); }
        set
        {
            // Clamp01 keeps stored values in 0..1, so 1.3 becomes 1.
            float val = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("sound_volume", val);
            PlayerPrefs.Save();

            foreach (KeyValuePair<string, NTSound> kvp in dictionary) 
            {
                // Requires at least one NTSound to have awoken, since dictionary is created in
                // Awake. Sounds on the music volume keep following NTMusic.Volume instead of the
                // new value.
                kvp.Value.CustomAudio.volume = (kvp.Value.UseMusicVolume ? NTMusic.Volume : val) * (kvp.Value.CustomAudio.loop ? kLoopVolume : 1) * kvp.Value.LocalVolume;
            }
        }
    }

    void Awake()
    {
        // The first Awake creates the shared dictionary; it is static, so it outlives scene loads.
        if (dictionary == null)
            dictionary = new Dictionary<string, NTSound>();
        // With duplicate GameObject names, only the first registered object is reachable by name.
        if (!dictionary.ContainsKey(gameObject.name))
            dictionary.Add(gameObject.name, this);
		
        CustomAudio.playOnAwake = false;
        if (Sound2D)
            CustomAudio.spatialBlend = 0;
        // Same product as the LocalVolume setter, applied once so the source starts at the saved
        // level.
        CustomAudio.volume = (UseMusicVolume ? NTMusic.Volume : Volume) * LocalVolume * (CustomAudio.loop ? kLoopVolume : 1);
    }

    void Start()
    {
        // AutoPlay uses Play, which keeps whatever loop flag the AudioSource has.
        if(AutoPlay)
        {
            Play();
        }
    }

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        CustomAudio.Play();
    }
    /// <summary>
    /// Play as one shot.
    /// </summary>
    public void PlayOneShot()
    {
        // Clearing loop also makes later volume recomputations skip kLoopVolume for this source.
        CustomAudio.loop = false;
        CustomAudio.PlayOneShot(CustomAudio.clip);
    }
    /// <summary>
    /// PlaySound sound as loop.
    /// </summary>
    public void PlayLoop()
    {
        // Setting loop before Play marks the source for the all-loops helpers and for the
        // kLoopVolume factor in later volume updates.
        CustomAudio.loop = true;
        CustomAudio.Play();
    }
    /// <summary>
    /// Stop Sound
    /// </summary>
    public void Stop()
    {
        CustomAudio.Stop();
    }

    void OnDestroy()
    {
        // Removes the entry only when it is this sound, so an unregistered duplicate leaves it.
        NTSound registered;
        if (dictionary.TryGetValue(gameObject.name, out registered) && registered == this)
            dictionary.Remove(gameObject.name); // remove deleted sound from dictionary
    }

    /// <summary>
    /// Pauses all playing loops.
    /// </summary>
    public static void PauseAllLoops()
    {
        if (dictionary != null)
        {
            foreach (KeyValuePair<string, NTSound> kvp in dictionary) 
            {
                // Only loops that are currently sounding are paused; stopped ones stay stopped.
                if (kvp.Value.CustomAudio.isPlaying && kvp.Value.CustomAudio.loop)
                    kvp.Value.CustomAudio.Pause();
            }
        }
    }

    /// <summary>
    /// Unpauses all loops.
    /// </summary>
    public static void UnpauseAllLoops()
    {
        if (dictionary != null)
        {
            foreach (KeyValuePair<string, NTSound> kvp in dictionary) 
            {
                // UnPause is called on every looping source, whether or not it was paused here.
                if (kvp.Value.CustomAudio.loop)
                    kvp.Value.CustomAudio.UnPause();
            }
        }
    }
		
    /// <summary>
    /// Stops all loops.
    /// </summary>
    public static void StopAllLoops()
    {
        if (dictionary != null)
        {
            foreach (KeyValuePair<string, NTSound> kvp in dictionary)
            {
                if (kvp.Value.CustomAudio.isPlaying && kvp.Value.CustomAudio.loop)
                    kvp.Value.Stop();
            }
        }
    }

    /// <summary>
    /// Apply music volume for sounds wtih UseMusicVolume = true;
    /// </summary>
    public static void ApplyMusicVolume()
    {
        if (dictionary != null)
        {
            foreach (KeyValuePair<string, NTSound> kvp in dictionary) 
            {
                // Sounds on the sound volume are left alone; only UseMusicVolume ones follow a
                // music change.
                if (kvp.Value.UseMusicVolume)
                    kvp.Value.CustomAudio.volume = NTMusic.Volume * kvp.Value.LocalVolume * (kvp.Value.CustomAudio.loop ? kLoopVolume : 1);
            }
        }
    }

    #region Fade

    static int fadeAnimID = -1;

    /// <summary>
    /// FadeLoopsVolume all sounds with CustomAudio.loop = true from KLoopVolume to endVolume.
    /// </summary>
    /// <param name="endVolume">End volume.</param>
    /// <param name="time">Time duration.</param>
    /// <param name="ease">Easing type</param>
    public static void FadeLoopsVolume(float endVolume, float time, LeanTweenType ease)
    {
        if (dictionary != null)
        {
            // A running fade is cancelled with its completion callback run, which clears the id
            // and schedules its helper object for destruction.
            if (fadeAnimID > 0)
            {
                LeanTween.cancel(fadeAnimID, true);
                fadeAnimID = -1;
            }

            // A throwaway GameObject owns the tween, since this method is static and has no object
            // of its own.
            GameObject go = new GameObject(); go.name = "NTSoundFadeHelper";
            // Runs in unscaled time. Example: kLoopVolume faded from 1 to 0.2 with sound volume
            // 0.5 and local 1 ends each looping source at 0.1.
            fadeAnimID = LeanTween.value(go, (f) =>
            {
                kLoopVolume = f;
                foreach (KeyValuePair<string, NTSound> kvp in dictionary)
                {
                    // Loops on the music volume keep their level during the fade; the new
                    // kLoopVolume reaches them only when their volume is next recomputed.
                    if (kvp.Value.CustomAudio.loop && !kvp.Value.UseMusicVolume)
                        kvp.Value.CustomAudio.volume = NTSound.Volume * kLoopVolume * kvp.Value.LocalVolume;
                }
            }, kLoopVolume, endVolume, time)
            .setEase(ease)
            .setIgnoreTimeScale(true)
            .setOnComplete(() =>
            {
                fadeAnimID = -1;
                // The 0.01 s delay removes the helper object just after the tween finishes.
                Destroy(go, 0.01f);
            })
            .uniqueId;
        }
    }

    #endregion

    /// <summary>
    /// Устанавливает клип аудио
    /// </summary>
    /// <param name="clip"></param>
    public void SetAudioClip(AudioClip clip)
    {
        // Checks the source itself, unlike NTMusic.SetAudioClip, so a paused sound is not
        // restarted by a clip swap.
        bool wasPlaying = IsPlaying;
        if (wasPlaying) CustomAudio.Stop();
        CustomAudio.clip = clip;
        if (wasPlaying) CustomAudio.Play();
    }
}
