// Stand-in for the AdMob plug-in's AndroidAdMobController (an ad service): no ads are fetched or
// shown; each call prints what it did.
using System;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidAdMobController : Singleton<AndroidAdMobController> {
	public bool IsInited;
	public Action OnRewardedVideoLoaded;
	public Action OnRewardedVideoAdClosed;
	string interstitialId, videoId;
	bool interstitialReady, videoReady;

	public void Init(string adUnitId) { IsInited = true; Debug.Log("AdMob init " + adUnitId); }
	public void SetInterstisialsUnitID(string adUnitId) => interstitialId = adUnitId;
	public void SetRewardedVideoAdUnitID(string adUnitId) => videoId = adUnitId;
	public void LoadInterstitialAd() { interstitialReady = true; Debug.Log("AdMob interstitial requested " + interstitialId); }
	public void ShowInterstitialAd() {
		if (!interstitialReady) return;
		interstitialReady = false;
		Debug.Log("AdMob interstitial shown");
	}
	/// <summary>
	/// Loads at once and fires OnRewardedVideoLoaded before returning; the AdMob service fetches
	/// ads over the network and reports the load later.
	/// </summary>
	public void LoadRewardedVideo() {
		videoReady = true;
		Debug.Log("AdMob rewarded video loaded " + videoId);
		OnRewardedVideoLoaded?.Invoke();
	}
	public void ShowRewardedVideo() {
		if (!videoReady) return;
		videoReady = false;
		Debug.Log("AdMob rewarded video shown and closed");
		OnRewardedVideoAdClosed?.Invoke();
	}
}
