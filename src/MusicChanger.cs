/*
 * Picks a random clip at start and hands it to the referenced NTMusic.
 */
using UnityEngine;

public class MusicChanger : MonoBehaviour {

	[SerializeField] private AudioClip[] clips = null;
	[SerializeField] private NTMusic music = null;
	// Use this for initialization
	void Start () 
    {
		int idx = UnityEngine.Random.Range (0,clips.Length);
		music.SetAudioClip (clips[idx]);
	}
}
