using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Terms : MonoBehaviour {

	public GameObject temrm;
	public GameObject Logo;
	// Use this for initialization
	void Start () {
		StartCoroutine (nextScene());
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator nextScene(){
		// The splash stays on screen for two seconds, then the Home scene loads.
		yield return new WaitForSeconds(2);
		Application.LoadLevel ("Home");
	}
}
