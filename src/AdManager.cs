/*
 * Keeps one persistent ad controller that requests a bottom banner at start and loads an
 * interstitial only once every AD_INST_COUNT requests. A stored "game_remove_ads" value equal to
 * HI_FINE_NUM, written by gotCoins, stops all banner and interstitial loading and showing.
 * gotCoins otherwise parses a purchase amount and adds that many jumps, either to the running
 * game's CameraFollow or to the saved jump total.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {

  	public static string VUNGLE_PID = string.Empty;

	public static int HI_FINE_NUM = 610119;
	public static int AD_INST_COUNT = 8;

	/// <summary>
	/// The first AdManager to wake keeps this reference, and Awake destroys any later copies, so
	/// only one survives scene loads.
	/// </summary>
	private static AdManager instance = null;
	public static AdManager Instance {
		get { return instance; }
	}

	BannerView bannerView;
	InterstitialAd interstitial;

	/// <summary>
	/// Set to false in Start and to true by handleOnAdLoaded.
	/// </summary>
	public bool isBannerLoaded {
		set;
		get;
	}

	void Awake() {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start () {
		isBannerLoaded = false;
		requestAdBanner();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	private void requestAdBanner() {
		if (PlayerPrefs.GetInt("game_remove_ads",0) == HI_FINE_NUM) {
			return;
		}
		// Destroys any earlier banner before a new one replaces it.
		if(bannerView != null) {
			bannerView.Destroy();
		}
		string bannerid = "ca-app-pub-0000000000000000/0000000000";
		bannerView = new BannerView(bannerid, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.OnAdLoaded += this.handleOnAdLoaded;
		if (bannerView != null) {
			AdRequest request = new AdRequest.Builder()
				.Build();
			bannerView.LoadAd(request);
		}
	}

	public void handleOnAdLoaded(object sender, EventArgs args) {
		isBannerLoaded = true;
	}

	public void handleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		
	}

	public void showAdBanner() {
		if (PlayerPrefs.GetInt("game_remove_ads",0) == HI_FINE_NUM) {
			return;
		}
		if (bannerView != null) {
			bannerView.Show();
		}
	}

	public void hideAdBanner() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public BannerView getBannerView() {
		return bannerView;
	}

	public void requestAdInterstitial() {
		if (PlayerPrefs.GetInt("game_remove_ads",0) == HI_FINE_NUM) {
			return;
		}
		// The counter is kept in PlayerPrefs across sessions. With AD_INST_COUNT at 8, the first
		// seven calls return before loading, and each call from the eighth on reloads the
		// interstitial.
		PlayerPrefs.SetInt("game_prefs_adcount", PlayerPrefs.GetInt("game_prefs_adcount",0) + 1 );
		if (PlayerPrefs.GetInt("game_prefs_adcount",0) < AD_INST_COUNT) {  
			return;
		}
		string interstitialid = "ca-app-pub-0000000000000000/1111111111";
		if(interstitial != null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(interstitialid);
		AdRequest request = new AdRequest.Builder()
			.Build();
		interstitial.LoadAd(request);

	}

	public void showAdInterstitial() {
		if (PlayerPrefs.GetInt("game_remove_ads",0) == HI_FINE_NUM) {
			return;
		}
		// Uses the same threshold as requestAdInterstitial. The counter goes back to 0 only after
		// an ad is actually shown.
		if (PlayerPrefs.GetInt("game_prefs_adcount",0) < AD_INST_COUNT) {
			return;
		}
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
			PlayerPrefs.SetInt("game_prefs_adcount", 0 );
		}
	}

	public void gotCoins(string coinsCount) {
		// int.Parse throws a FormatException on text that is not an integer.
		int n = int.Parse(coinsCount);
		if ( n == HI_FINE_NUM) {	// 无广告
			PlayerPrefs.SetInt("game_remove_ads", HI_FINE_NUM );
			hideAdBanner();
		} else {	// + N 跳跃次数
			// A CameraFollow on the main camera means a game is running; otherwise the jumps are
			// saved for later.
			if (Camera.main.GetComponent<CameraFollow>()) {	// MAIN GAME
				Camera.main.GetComponent<CameraFollow>().addJump(n);
			} else {	// = Start HOME
				PlayerPrefs.SetInt("game_prefs_jump", PlayerPrefs.GetInt("game_prefs_jump",0) + n);
			}
			AudioFX.Instance.ding();
		}

	}

}
