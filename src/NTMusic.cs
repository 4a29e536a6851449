/*
 * Keeps one music player alive across scene loads. The first instance becomes the static Instance,
 * a later one with the same clip and local volume destroys itself, and a different one destroys
 * the old one and takes over. The AudioSource volume is set to the saved global Volume times this
 * player's LocalVolume wherever either changes. FadeVolume tweens LocalVolume and, when fading to
 * zero, pauses and saves the playback time for the next fade.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class NTMusic : MonoBehaviour {

	/// <summary>
	/// Is music playing ?
	/// </summary>
    public static bool Playing { get; private set; }

	[SerializeField] private float localVolume = 1;
    public bool LoopMusic = true;

	/// <summary>
	/// Gets or sets the local volume.
	/// </summary>
	/// <value>The local volume.</value>
	public float LocalVolume 
    {
		get { return localVolume; }
		set 
        {
			localVolume = value;
            // Example: global 0.5 and local 0.4 give an AudioSource volume of 0.2.
            CustomAudio.volume = Volume * localVolume;
		}
	}

    private AudioSource customAudio;
    /// <summary>
    /// Объект музыки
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
    /// Volume of the music.
    /// </summary>
    public static float Volume
    {
        // Defaults to 0.5 until a value has been saved.
        get { return PlayerPrefs.GetFloat("music_volume", 0.5f); }
        set 
        {
            float val = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("music_volume", val);
            PlayerPrefs.Save();

            // Needs a live Instance; the setter then pushes the new level to sounds flagged
            // UseMusicVolume as well.
            Instance.CustomAudio.volume = val * Instance.LocalVolume;
            NTSound.ApplyMusicVolume();
        }
    }

    /// <summary>
    /// Instance of NTMusic
    /// </summary>
    public static NTMusic Instance { get; private set; }

    
    void Awake()
    {
    	Init ();
    	CustomAudio.playOnAwake = false;
        CustomAudio.loop = LoopMusic;
        CustomAudio.spatialBlend = 0;   // 2D
    	CustomAudio.volume = Volume * LocalVolume;
    }
    
    /// <summary>
    /// Init this instance.
    /// </summary>
    void Init()
    {
    	// if Music don't exist - creating it
    	if (Instance == null) 
        {
    		Instance = this;
    		DontDestroyOnLoad (gameObject);
    		Play ();
    	} 
        else
        {
    		if (Instance.CustomAudio.clip == CustomAudio.clip && Mathf.Approximately(Instance.LocalVolume, LocalVolume))
            {
                Destroy(gameObject);
            }
            else
            {
                Stop();
                Destroy(Instance.gameObject);
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Play();
            }
        }
    }
    
    /// <summary>
    /// Plays the music.
    /// </summary>
    public void Play()
    {
    	// Playing is static and stays true while the source is silent, so the source is treated as
    	// paused and resumed instead of restarted from the beginning.
    	if (Playing && !CustomAudio.isPlaying)  // if music bug - unpause 
        {
        	CustomAudio.volume = Volume * LocalVolume;
        	CustomAudio.UnPause();
    	}
        else
        {
	        Playing = true; //for Init
        	CustomAudio.volume = Volume * LocalVolume;
        	CustomAudio.Play ();
        }
    }

    /// <summary>
    /// Pause the music.
    /// </summary>
    public void Pause()
    {
        CustomAudio.Pause();
    }

    /// <summary>
    /// Unpause the music
    /// </summary>
    public void UnPause()
    {
        CustomAudio.volume = Volume * LocalVolume;
        CustomAudio.UnPause();
    }
    
    /// <summary>
    /// Stops the music.
    /// </summary>
    public void Stop()
    {
    	CustomAudio.Stop();
    	Playing = false;
    }

    #region Fade

    int fadeAnimID = -1;
    float resumeTime;

    /// <summary>
    /// Fades volume of music
    /// </summary>
    /// <param name="endVolume">Volume.</param>
    /// <param name="time">Time.</param>
    /// <param name="ease">Ease.</param>
    /// <param name="pauseOnZero">If set to <c>true</c> pause on zero.</param>
    public void FadeVolume(float endVolume, float time, LeanTweenType ease, bool pauseOnZero = true)
    {
        // With pauseOnZero, a source that is stopped or paused is first restarted from resumeTime,
        // the point saved when an earlier fade reached zero.
        if (pauseOnZero && !CustomAudio.isPlaying)
        {
            CustomAudio.time = resumeTime;
            CustomAudio.Play();
        }

        // A running fade is cancelled without its completion callback, so a fade to zero cut short
        // does not pause the source that the new fade goes on with.
        if (fadeAnimID > 0)
        {
            LeanTween.cancel(fadeAnimID, false);
            fadeAnimID = -1;
        }

        fadeAnimID = LeanTween.value(gameObject, (f) => { LocalVolume = f; },
            LocalVolume, endVolume, time)
            .setEase(ease)
            .setIgnoreTimeScale(true)
            .setOnComplete(() => 
            {
                // Only a fade ending at zero pauses; FadeVolume(0, 1, ease) saves the time here,
                // and a later FadeVolume(1, 1, ease) resumes from it.
                if (pauseOnZero && Mathf.Approximately(endVolume, 0))
                {
                    resumeTime = CustomAudio.time;
                    CustomAudio.Pause();
                }

                fadeAnimID = -1;
            })
            .uniqueId;
    }

    #endregion

    /// <summary>
    /// Устанавливает клип аудио
    /// </summary>
    /// <param name="clip"></param>
    public void SetAudioClip(AudioClip clip)
    {
        // Restarts the source only when the shared Playing flag is set, so a clip swapped while
        // stopped waits for the next Play.
        if (Playing) CustomAudio.Stop();
        CustomAudio.clip = clip;
        if(Playing) CustomAudio.Play();
    }
}
