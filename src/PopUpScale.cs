using UnityEngine;

public class PopUpScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Both tweens run together over 0.5 s, so the object grows to full size while turning four
		// full circles (1440 degrees).
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1,1), "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0,0,1440), "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
