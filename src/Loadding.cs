/*
 * Fills loaddingBar over loaddingTime seconds, then loads the scene NameLoadLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loadding : MonoBehaviour {
	public float loaddingTime;
	public Image loaddingBar;
	public string NameLoadLevel;

	void Start () {
		loaddingBar.fillAmount = 0f;
	}
	
	void Update () {
		if (loaddingBar.fillAmount <= 1) {
			loaddingBar.fillAmount += 1f / loaddingTime * Time.deltaTime;
		}
		// Image clamps fillAmount to 1, so this equality is reached exactly.
		if (loaddingBar.fillAmount == 1) {
			Application.LoadLevel (NameLoadLevel);
		}
	}
}
