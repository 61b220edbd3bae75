/*
 * Wraps the AdMob controller singleton for interstitial and rewarded-video ads, and exposes the
 * live instance through the static me property. Awake registers the instance and a scene-load
 * hook. Start initializes AdMob and requests a first interstitial, and each later scene load
 * requests another. Closing a rewarded video sets a 5000 gold bonus on GameManager, pays it
 * through Give_money and requests the next video. OnDestroy detaches the scene hook and both
 * rewarded-video handlers.
 */
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;

public class Addme : MonoBehaviour {

	static public Addme me {
		get; private set;
	}
	public bool IsRewardedVideoAdReady;
	string admob_id = "YOUR_ADMOB_UNIT_ID";
	string admobVideo = string.Empty;
	void  Awake () {
		me = this;
		SceneManager.sceneLoaded += OnLevelChange;
	}

	public void OnLevelChange (Scene scene,LoadSceneMode mode){
		Debug.Log ("Addme OnLevelChange");
		Load_Add();
	}

	void Start () {
		Initialize_Addmob ();
		Load_Add();
	}

	public void Initialize_Addmob() {
		Singleton<AndroidAdMobController> .Instance.Init(admob_id);
		// The interstitial unit ID is only set when Init has left the controller initialized;
		// otherwise only a log line is written.
		if (Singleton<AndroidAdMobController>.Instance.IsInited) {
			Singleton<AndroidAdMobController> .Instance.SetInterstisialsUnitID(admob_id);
		} else {
			Debug.Log (" Admob IsInited == false");
		}
		if (admobVideo == string.Empty) {
			Singleton<AndroidAdMobController> .Instance.SetRewardedVideoAdUnitID(admobVideo);
			Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
			Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
			//request add
			Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
		}

	}

	public void Initialize_Chartboost() {

	}

	public void Initialize_UnityAdds() {
		
	}

	/// <summary>
	/// The payout happens here on close, and IsRewardedVideoAdReady stays false until
	/// HandleOnRewardedVideoLoaded fires for the next request.
	/// </summary>
	void HandleOnRewardedVideoAdClosed() {
		IsRewardedVideoAdReady = false;
		GameManager.me.gold_bonus = 5000;
		GameManager.me.Give_money();
		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
	}

	void HandleOnRewardedVideoLoaded() {
		IsRewardedVideoAdReady = true;
	}
	 
	public void ShowRewardVideo() {
		Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
	}

	public void Load_Add () {
		if (Singleton<AndroidAdMobController>.Instance.IsInited) {
			Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
		} else {
			Debug.Log ("Addme _ Addmob Is inited false");
		}
	}

	/// <summary>
	/// Requests a replacement right after showing, so the next Show_Add has an interstitial
	/// loading; Load_Add skips the request while AdMob is not initialized.
	/// </summary>
	public void Show_Add () {
		Singleton<AndroidAdMobController> .Instance.ShowInterstitialAd();
		Load_Add();
	}
	void OnDestroy () {
		SceneManager.sceneLoaded -= OnLevelChange;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
