// Stand-in for the AdMob Android plug-in (no ad service here): requesting an interstitial makes it ready,
// showing it prints it, and the player's "closead" in the start raises the dismissing event. The banner
// prints when it is shown or hidden.
using System;
using UnityEngine;

public enum AdMobAndroidAd { SmartBanner }

public enum AdMobAdPlacement { kPositionBottom }

public static class AdMobAndroid {
	internal static bool ready, showing;

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) {
		Engine.Show("AdMob", "banner " + type);
	}

	public static void hideBanner(bool shouldHide) {
		Engine.Show("AdMob", shouldHide ? "banner hidden" : "banner shown");
	}

	public static void requestInterstital(string adUnitId) {
		ready = true;
	}

	public static bool isInterstitalReady() {
		return ready;
	}

	public static void displayInterstital() {
		ready = false;
		showing = true;
		Engine.Show("AdMob", "interstitial shown");
	}
}

public static class AdMobAndroidManager {
	public static event Action receivedAdEvent;
	public static event Action interstitialDismissingScreenEvent;

	// The player closes the interstitial on the screen.
	public static void CloseInterstitial() {
		if(AdMobAndroid.showing) {
			AdMobAndroid.showing = false;
			Engine.Show("AdMob", "interstitial closed");
			if(interstitialDismissingScreenEvent != null) {
				interstitialDismissingScreenEvent();
			}
		}
	}
}
