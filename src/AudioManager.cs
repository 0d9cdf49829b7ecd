using UnityEngine;

/// <summary>
/// The game's one sound manager. Music loops on musicSource; single clips play on efxSource. When
/// no scene sets the two sources, they are added as it wakes.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager audioManager;
	public AudioSource musicSource;
	public AudioSource efxSource;

	void Awake () {
		audioManager = this;
		if (musicSource == null) {
			musicSource = gameObject.AddComponent<AudioSource> ();
		}
		if (efxSource == null) {
			efxSource = gameObject.AddComponent<AudioSource> ();
		}
	}

	public void PlayMusic (AudioClip clip) {
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void PlaySingle (AudioClip clip, bool loop) {
		efxSource.clip = clip;
		efxSource.loop = loop;
		efxSource.Play ();
	}
}
