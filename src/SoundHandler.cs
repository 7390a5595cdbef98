using UnityEngine;

/// <summary>
/// Plays the music and the sounds, with clips from Resources/Sounds.
/// </summary>
public class SoundHandler : MonoBehaviour
{
	public static SoundHandler instance;

	public AudioSource musicSource;
	public AudioSource soundSource;

	void Awake ()
	{
		instance = this;
	}

	public void PlayMusic (string clipName)
	{
		musicSource.clip = Resources.Load<AudioClip> ("Sounds/" + clipName);
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void PlaySound (string clipName)
	{
		soundSource.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + clipName));
	}
}
