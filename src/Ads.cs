/*
 * Manages a bottom banner and up to three interstitial slots from the Google Mobile Ads SDK, with
 * Chartboost interstitials as a second source. Awake stores the instance in the static field and
 * starts loading the first slot, which the show methods read without a null check. Start creates
 * and loads the banner. Showing one slot reloads another, so one ad can load while the other is on
 * screen. All state is static and shared by every instance.
 */
using UnityEngine;

public class Ads : MonoBehaviour {

	public const string BANNERID = "YOUR_BANNER_AD_UNIT_ID";
	public const string INTERSID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public static Ads ads;
	public static GoogleMobileAds.Api.BannerView _bannerView;
	static GoogleMobileAds.Api.InterstitialAd interstitial;
	static GoogleMobileAds.Api.InterstitialAd interstitial2;
	static GoogleMobileAds.Api.InterstitialAd interstitial0;

	/// <summary>
	/// Last random pick, 0 or 1, written by showAllAds and getShowAdsIndex.
	/// </summary>
	private static int rV = -1;

	private static int show3Ads = -1;

	/// <summary>
	/// Counts showAllAds calls; while it is zero the pick is forced to 1.
	/// </summary>
	public static int showAdsCount = 0;

	/// <summary>
	/// Set to true only by showAdMobInterstitialOnly, and only when a Google interstitial is
	/// actually shown.
	/// </summary>
	public static bool admobStartHasShow = false;

	void Awake() {
		ads = this;
		loadAdMobInterstitial ();
	}

	void Start () {
		showAdmob ();
	}
	
	void Update () {
	
	}

	public void showAdmob(){
		// Any exception is swallowed here, which is why displayAdmob and hideAdmob check the
		// banner for null.
		try{
			string adUnitId = BANNERID;
			_bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
			
			// Create an empty ad request.
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
			// Load the banner with the request.
			_bannerView.LoadAd(request);
		}catch(System.Exception){
			
		}
	}

	public void loadAdMobInterstitial() {
		// Destroy the previous ad before the field is replaced by a new one.
		if (interstitial != null) interstitial.Destroy();
		interstitial = new GoogleMobileAds.Api.InterstitialAd(INTERSID);		
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		interstitial.OnAdLoaded += HandleInterstitialLoaded2;
	}

	public void loadAdMobInterstitial2() {
		if (interstitial2 != null) interstitial2.Destroy();
		interstitial2 = new GoogleMobileAds.Api.InterstitialAd(INTERSID);		
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial2.LoadAd(request);
	}

	/// <summary>
	/// Checks the slots in the same order the show methods use.
	/// </summary>
	bool CheckInterstitialLoaded() {
		if (interstitial.IsLoaded ()) {
			return true;
		}

		if (interstitial2 != null && interstitial2.IsLoaded ()) {
			return true;
		}

		if (interstitial0 != null && interstitial0.IsLoaded ()) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries slot one, then slot two, then the third slot. Showing slot one reloads slot two, and
	/// showing either other slot reloads slot one. If none is ready, Chartboost is shown and
	/// cached, and the third slot is recreated and loaded for a later call.
	/// </summary>
	public void showAdMobInterstitial() {
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
			loadAdMobInterstitial2();
		} else {
			if (interstitial2 != null && interstitial2.IsLoaded ()) {
				interstitial2.Show();
				loadAdMobInterstitial();
			} else {
				if(interstitial0 != null && interstitial0.IsLoaded() ){
					interstitial0.Show();
					loadAdMobInterstitial();
				}else{
                    ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
					ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
					if (interstitial0 != null) interstitial0.Destroy();
					interstitial0 = new GoogleMobileAds.Api.InterstitialAd(INTERSID);		
					GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
					interstitial0.LoadAd(request);
				}

			}
		}
	}

	public void HandleInterstitialLoaded2(object sender, System.EventArgs args) {
	}

	public void HandleInterstitialLoaded(object sender, System.EventArgs args) {
		interstitial.Show ();
	}

	public void showAllAds(){
		
		// Random.Range with int bounds excludes the upper bound, so this yields 0 or 1. On the
		// first call showAdsCount is 0, so rV becomes 1 and a Google interstitial is tried; after
		// that each source has an even chance.
		rV = Random.Range (0, 2);
		if (showAdsCount == 0) {
			rV = 1;
		}

		switch (rV) {
		case 0:
			showChartboost ();
			break;
		case 1:
			showAdMobInterstitial();
			break;
		default:
			showAdMobInterstitial();
			break;
		}
		showAdsCount++;
	}

	/// <summary>
	/// Uses the same pick as showAllAds but does not increment showAdsCount, so it keeps returning
	/// 1 until showAllAds has run once.
	/// </summary>
	public int getShowAdsIndex(){
		rV = Random.Range (0, 2);
		if (showAdsCount == 0) {
			rV = 1;
		}
		return rV;
	}

	public void ShowAllAdsByIndex(int index){
		// Any index other than 0 goes to the Google cascade.
		switch (index) {
		case 0:
			showChartboost ();
			break;
		case 1:
			showAdMobInterstitial();
			break;
		default:
			showAdMobInterstitial();
			break;
		}
	}


	public void showChartboostTest(){
		// This local variable shadows the static rV, so the shared pick is left unchanged.
		int rV = Random.Range (0, 2);
		if (rV == 1) {
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
		} else {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		}
	}

	public void showChartboost(){
		// Starts reloading slot one if no Google slot is ready.
		if (!CheckInterstitialLoaded()) {
			loadAdMobInterstitial ();
		}
		// With no cached Chartboost ad, the Google cascade runs first and Chartboost is still
		// asked to show. Caching happens on every path.
		if (!ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			showAdMobInterstitial();
            ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		} else {
            ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		}
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	/// <summary>
	/// Same cascade as showAdMobInterstitial, but with no Chartboost fallback.
	/// </summary>
	public void showAdMobInterstitialOnly() {
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
			loadAdMobInterstitial2();
			admobStartHasShow = true;
		} else {
			if (interstitial2 != null && interstitial2.IsLoaded ()) {
				interstitial2.Show();
				loadAdMobInterstitial();
				admobStartHasShow = true;
			}else {
				if(interstitial0 != null && interstitial0.IsLoaded() ){
					interstitial0.Show();
					loadAdMobInterstitial();
					admobStartHasShow = true;
				}else{
					if (interstitial0 != null) interstitial0.Destroy();
					interstitial0 = new GoogleMobileAds.Api.InterstitialAd(INTERSID);		
					GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
					interstitial0.LoadAd(request);
				}
				
			}
		}
	}

	public void showChartboostOnly(){
		// Starts reloading slot one if no Google slot is ready, then shows Chartboost whether or
		// not it reports a cached ad, and caches the next one.
		if (!CheckInterstitialLoaded()) {
			loadAdMobInterstitial ();
		}
		if (!ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		} else {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		}
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public void displayAdmob(){
		if (_bannerView != null) {
			_bannerView.Show();
		}
	}

	public void hideAdmob(){
		if (_bannerView != null) {
			_bannerView.Hide();
		}
	}
}
