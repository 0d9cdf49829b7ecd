/*
 * Calls ShowInterstitial on start, then HideBanner for status 0 or ShowBanner for status 1; other
 * values call neither.
 */
using UnityEngine;

public class ManagerBanner : MonoBehaviour {
	public int status;
	void Start () {
		StartAppManager.ShowInterstitial ();
		if(status == 0)
		{
			StartAppManager.HideBanner ();
		}
		else if(status == 1)
		{
			StartAppManager.ShowBanner ();
		}
	}
	
	void Update () {
	
	}
}
