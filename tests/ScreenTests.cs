/*
 * Tests for screen and ad components: timed level loading, ad SDK start-up and banners, tutorial
 * pop-ups with voice clips, and music. Each component is created by Add and then started by
 * stepping frames through Run. Ad state is read back from the static fields of StartAppWrapper and
 * Advertisement, which Host clears before each test.
 */
using System;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Host {
	/// <summary>
	/// Names each object after its component type.
	/// </summary>
	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	[Fact]
	public void LoadingBar_FillsOverLoaddingTime_ThenLoadsItsLevel() {
		Loadding loading = Add<Loadding>();
		loading.loaddingBar = loading.gameObject.AddComponent<Image>();
		loading.loaddingTime = 1;
		loading.NameLoadLevel = "Game";
		Run(0.5f);
		Assert.InRange(loading.loaddingBar.fillAmount, 0.45f, 0.55f);
		// loadedLevelName stays null until some level is loaded.
		Assert.Null(Application.loadedLevelName);
		Run(0.55f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void Splash_LoadsHomeAfterTwoSeconds() {
		Add<Terms>();
		// At 1.95 seconds nothing has loaded yet; 0.1 seconds later Home has loaded, so the switch
		// happens close to two seconds.
		Run(1.95f);
		Assert.Null(Application.loadedLevelName);
		Run(0.1f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void AdsManager_StartsStartAppAndUnityAdsOnce_AndSurvivesLevelLoads() {
		StartAppManager manager = Add<StartAppManager>();
		Run(0.02f);
		Assert.True(StartAppWrapper.initialized && StartAppWrapper.adLoaded && StartAppWrapper.splashShown);
		Assert.True(Advertisement.isInitialized && Advertisement.testMode);
		// A second manager must not start Unity Ads again, so the count stays at 1.
		Add<StartAppManager>();
		Run(0.02f);
		Assert.Equal(1, Advertisement.initializeCalls);
		Application.LoadLevel("Home");
		// After the level load the first manager's object is still in the scene.
		Assert.Contains(manager.gameObject, Engine.objects);
	}

	[Fact]
	public void SplashStartApp_InitialisesAndShowsTheSplash() {
		Add<SplashStartApp>();
		Run(0.02f);
		Assert.True(StartAppWrapper.initialized && StartAppWrapper.splashShown);
	}

	[Fact]
	public void Banner_ShowsAnInterstitial_AndAddsOrRemovesTheBannerByStatus() {
		// Loading an ad first means adLoaded can be checked as still true once the interstitial
		// has been shown.
		StartAppWrapper.loadAd();
		Action<int> banner = status => {
			// The frame comes after status is set, so the new component reads the value the test
			// chose.
			Add<ManagerBanner>().status = status;
			Run(0.02f);
		};
		banner(1);
		Assert.Equal(1, StartAppWrapper.adsShown);
		Assert.True(StartAppWrapper.adLoaded);
		Assert.Contains(StartAppWrapper.BannerPosition.TOP, StartAppWrapper.banners);
		banner(2);
		Assert.Contains(StartAppWrapper.BannerPosition.TOP, StartAppWrapper.banners);
		banner(0);
		Assert.Empty(StartAppWrapper.banners);
		// Status 2 leaves the banner list unchanged, both when a banner is shown and when it is
		// not.
		banner(2);
		Assert.Empty(StartAppWrapper.banners);
	}

	[Fact]
	public void RewardedVideo_IsShownOnlyWhenUnityAdsIsReady() {
		// Before any manager has started Unity Ads, the call shows nothing.
		StartAppManager.Show_Unity_Ads();
		Assert.Null(Advertisement.shownPlacement);
		Add<StartAppManager>();
		Run(0.02f);
		StartAppManager.Show_Unity_Ads();
		Assert.Equal("rewardedVideo", Advertisement.shownPlacement);
	}

	[Fact]
	public void Tutorial_StepsBarsAndPopUps_AndPlaysTheVoiceClipsInOrderAtTheirTimes() {
		AudioManager audio = Add<AudioManager>();
		ManagerPopUp popUps = Add<ManagerPopUp>();
		AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		(popUps.audioClip1, popUps.audioClip2, popUps.audioClip3, popUps.audioClip4) = (clips[0], clips[1], clips[2], clips[3]);
		GameObject[] pops = new GameObject[6];
		for (int i = 0; i < pops.Length; i++) {
			pops[i] = new GameObject("popUp" + (i + 1));
			// Only the first pop-up starts active.
			pops[i].SetActive(i == 0);
		}
		(popUps.popUp1, popUps.popUp2, popUps.popUp3, popUps.popUp4, popUps.popUp5, popUps.popUp6) = (pops[0], pops[1], pops[2], pops[3], pops[4], pops[5]);
		(popUps.bar1, popUps.bar2) = (new GameObject("bar1"), new GameObject("bar2"));
		popUps.bar2.SetActive(false);
		popUps.Skip1();
		Assert.False(popUps.bar1.activeSelf);
		Assert.True(popUps.bar2.activeSelf);
		Action[] skips = { popUps.ClickSkipPopUp1, popUps.ClickSkipPopUp2, popUps.ClickSkipPopUp3, popUps.ClickSkipPopUp4, popUps.ClickSkipPopUp5 };
		for (int i = 0; i < skips.Length; i++) {
			// Each skip hides pop-up i and shows pop-up i + 1.
			skips[i]();
			Assert.False(pops[i].activeSelf);
			Assert.True(pops[i + 1].activeSelf);
		}

		Run(0.02f);
		Assert.Same(clips[0], audio.efxSource.clip);
		float at = Time.time;
		// The clips change at 16.3, 25.9 and 38.6 seconds after the first frame. Each switch is
		// checked 0.1 seconds before and 0.1 seconds after it happens.
		float[] waits = { 16.3f, 9.6f, 12.7f };
		for (int i = 0; i < waits.Length; i++) {
			at += waits[i];
			// Steps up to just before the next switch, measured from the current engine time.
			Run(at - 0.1f - Time.time);
			Assert.Same(clips[i], audio.efxSource.clip);
			Run(0.2f);
			Assert.Same(clips[i + 1], audio.efxSource.clip);
			Assert.False(audio.efxSource.loop);
		}
	}

	[Fact]
	public void Music_PlaysItsClipLoopedThroughTheAudioManager() {
		AudioManager audio = Add<AudioManager>();
		PlayMusic music = Add<PlayMusic>();
		music.audioClip = new AudioClip();
		Run(0.02f);
		Assert.Same(music.audioClip, audio.musicSource.clip);
		Assert.True(audio.musicSource.loop && audio.musicSource.isPlaying);
	}
}
