// Stand-in for the Unity Ads SDK: it reaches no network. Each call says on the console what the
// SDK was asked to do, and keeps the state that the calls imply.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported = true;
		public static bool isInitialized;
		public static bool testMode;
		public static int initializeCalls;
		public static string shownPlacement;

		public static void Initialize(string appId, bool testMode) {
			Console.WriteLine("Unity Ads: Initialize " + appId + (testMode ? " in test mode" : ""));
			initializeCalls++;
			Advertisement.testMode = testMode;
			isInitialized = true;
		}

		// With no network only test mode has an ad, its test ad, once initialised.
		public static bool IsReady() => isInitialized && testMode;

		public static void Show(string placementId) {
			Console.WriteLine("Unity Ads: Show " + placementId);
			shownPlacement = placementId;
		}
	}
}
