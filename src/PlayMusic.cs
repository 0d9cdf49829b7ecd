using UnityEngine;

public class PlayMusic : MonoBehaviour {
	public AudioClip audioClip;
	// Use this for initialization
	void Start () {
		// Hands the clip to the shared AudioManager as soon as this object starts.
		AudioManager.audioManager.PlayMusic (audioClip);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
