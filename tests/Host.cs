using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine and the ad SDKs keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, with the ad SDKs untouched.
/// </summary>
public abstract class Host {
	protected Host() {
		Engine.Clear();
		StartAppWrapper.initialized = StartAppWrapper.adLoaded = StartAppWrapper.splashShown = false;
		StartAppWrapper.adsShown = 0;
		StartAppWrapper.banners.Clear();
		Advertisement.isInitialized = Advertisement.testMode = false;
		Advertisement.initializeCalls = 0;
		Advertisement.shownPlacement = null;
	}

	// Screen point over a world point: the screen is 800 by 600 and spans 10 world units high.
	protected static Vector3 At(float x, float y) => new Vector3(400 + 60 * x, 300 + 60 * y);

	protected static void Run(float seconds) {
		float end = Time.time + seconds - 0.001f;
		while (Time.time < end) {
			Engine.Frame(DrawingScene.FrameTime);
		}
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.001f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
	}

	protected static void Pointer(Vector3 screen, bool held) {
		Input.mousePosition = screen;
		Input.mouseHeld = held;
		Engine.Frame(DrawingScene.FrameTime);
	}
}
