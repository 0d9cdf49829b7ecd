/*
 * Initializes the ad wrapper on start, then requests its splash on every OnGUI call.
 */
using UnityEngine;
using StartApp;

public class SplashStartApp : MonoBehaviour
{
	void Start() {
		StartAppWrapper.init();
	}

	void Update() {

	}

	void OnGUI() {
		StartAppWrapper.showSplash();
	}
}
