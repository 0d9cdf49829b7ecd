// Stand-in for StartApp's Unity SDK: it reaches no network. Each call says on the console what the
// SDK was asked to do, and keeps the state that the calls imply.
using System;
using System.Collections.Generic;

namespace StartApp {
	public static class StartAppWrapper {
		public enum BannerType {
			STANDARD
		}

		public enum BannerPosition {
			TOP
		}

		public static bool initialized;
		public static bool adLoaded;
		public static bool splashShown;
		public static int adsShown;
		public static readonly HashSet<BannerPosition> banners = new HashSet<BannerPosition>();

		static void Say(string call) {
			Console.WriteLine("StartApp: " + call);
		}

		public static void init() {
			Say("init");
			initialized = true;
		}

		public static void loadAd() {
			Say("loadAd");
			adLoaded = true;
		}

		public static void showSplash() {
			Say("showSplash");
			splashShown = true;
		}

		// Shows the loaded ad, if there is one; it is then used up.
		public static bool showAd() {
			Say("showAd");
			bool shown = adLoaded;
			adsShown += shown ? 1 : 0;
			adLoaded = false;
			return shown;
		}

		public static void addBanner(BannerType type, BannerPosition position) {
			Say("addBanner " + type + " " + position);
			banners.Add(position);
		}

		public static void removeBanner(BannerPosition position) {
			Say("removeBanner " + position);
			banners.Remove(position);
		}
	}
}
