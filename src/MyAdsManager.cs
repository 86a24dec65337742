/*
 * Drives AdMob rewarded videos, interstitials and banners alongside Unity Ads interstitials and
 * rewarded videos. Start keeps the object across scene loads, initializes AdMob with a test or
 * production app id, hooks the rewarded video events, requests the first video and interstitial,
 * then initializes Unity Ads. Rewards run through shared flags: the rewarded play methods set
 * rewardUser, and either the Unity Ads finished callback or the AdMob rewarded-then-closed event
 * pair turns it into alreadyRewarded = 1. After each close, failure or reward, the AdMob ads
 * request their next load so one can be ready.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class MyAdsManager : MonoBehaviour {

	private RewardBasedVideoAd admobRewardBasedVideo;
	private InterstitialAd admobInterstitial;
	/// <summary>
	/// Static, so the banner reference is shared by all instances; each LoadAdmobBanner call
	/// replaces it.
	/// </summary>
	private static BannerView admobBanner = null;


	[Header("Use Production ads")]
	public bool useProductionAds = false;

	[Header("Admob Android App Id")]
	public string admobAppId;

	/// <summary>
	/// Static counters shared by all instances and kept across scene loads; they count calls
	/// whether or not an ad was actually shown.
	/// </summary>
	private static int interstitialShowCount = 0;
	private static int videoShowCount = 0;

	[Header("Admob Android Video Id")]
	public string admobAndroidVideoId;

	[Header("Admob Android Interstitial Id")]
	public string admobAndroidInterstitialId;

	[Header("Admob Android Banner Id")]
	public string admobAndroidBannerId;

	[Header("Admob Ios App Id")]
	public string admobIosAppId;

	[Header("Admob Ios Video Id")]
	public string admobIosVideoId;

	[Header("Admob Ios Interstitial Id")]
	public string admobIosInterstitialId;

	[Header("Admob Ios Banner Id")]
	public string admobIosBannerId;

	/// <summary>
	/// Set to 1 only by the rewarded play methods and cleared by the interstitial plays or by a
	/// granted reward; a reward is granted only while it is 1.
	/// </summary>
	private int rewardUser = 0;
	/// <summary>
	/// Set to 1 when a reward is granted; nothing in this class clears it.
	/// </summary>
	public int alreadyRewarded = 0;
	public static int showAds = 0;

	/// <summary>
	/// Set by the AdMob rewarded event and consumed by the close handler, because the reward and
	/// the close arrive as separate events.
	/// </summary>
	private int rewardAdmob = 0;

	[Header("Show Admob Interstitial every * clicks")]
	public int showAdmobInterstitialEvery = 4;

	private string admobAndroidAppIdTest = "ca-app-pub-3940256099942544~3347511713";
	private string admobAndroidBannerIdTest = "ca-app-pub-3940256099942544/6300978111";
	private string admobAndroidInterstitialIdTest = "ca-app-pub-3940256099942544/1033173712";
	private string admobAndroidVideoIdTest = "ca-app-pub-3940256099942544/5224354917";

	private string admobIosAppIdTest = "ca-app-pub-3940256099942544~1458002511";
	private string admobIosBannerIdTest = "ca-app-pub-3940256099942544/2934735716";
	private string admobIosInterstitialIdTest = "ca-app-pub-3940256099942544/4411468910";
	private string admobIosVideoIdTest = "ca-app-pub-3940256099942544/1712485313";

	public bool finishedLoading;



	private void Start () {
		DontDestroyOnLoad (this.gameObject);

		string appId = string.Empty;

		// Only the Android production and test ids are chosen here and in the other request
		// methods.
		if (useProductionAds) {
			appId = admobAppId;
		} else {
			appId = admobAndroidAppIdTest;
		}

		MobileAds.Initialize(appId);

		admobRewardBasedVideo = RewardBasedVideoAd.Instance;

		admobRewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		admobRewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		admobRewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		admobRewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		admobRewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		admobRewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		admobRewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		RequestAdmobRewardBasedVideo ();

		InitAdmobInterstitial ();

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		// Set once the setup calls are issued; the ad loads themselves finish later through
		// callbacks.
		finishedLoading = true;

	}

	private void Update () {

	}

	private void RequestAdmobRewardBasedVideo () {

		string videoAdId = string.Empty;

		if (useProductionAds) {
			videoAdId = admobAndroidVideoId;
		} else {
			videoAdId = admobAndroidVideoIdTest;
		}

		AdRequest request = new AdRequest.Builder().Build();
		admobRewardBasedVideo.LoadAd(request, videoAdId);

	}

	/// <summary>
	/// Any position other than exactly "bottom" places the banner at the top. Each call builds a
	/// new BannerView and loads it.
	/// </summary>
	public void LoadAdmobBanner (string position) {

		string bannerAdId = string.Empty;

		if (useProductionAds) {
			bannerAdId = admobAndroidBannerId;
		} else {
			bannerAdId = admobAndroidBannerIdTest;
		}

		AdPosition bannerPosition = AdPosition.Top;

		if (position.Equals ("bottom")) {
			bannerPosition = AdPosition.Bottom;
		}

		admobBanner = new BannerView(bannerAdId, AdSize.Banner, bannerPosition);
		AdRequest request = new AdRequest.Builder().Build();
		admobBanner.LoadAd(request);

	}

	private void InitAdmobInterstitial () {

		string interstitialAdId = string.Empty;

		if (useProductionAds) {
			interstitialAdId = admobAndroidInterstitialId;
		} else {
			interstitialAdId = admobAndroidInterstitialIdTest;
		}
		
		admobInterstitial = new InterstitialAd(interstitialAdId);
		// The close handler is added once here; it loads the next interstitial after each close.
		admobInterstitial.OnAdClosed += HandleOnAdClosed;

		loadAdmobInterstitial ();

	}

	private void loadAdmobInterstitial() {
		AdRequest request = new AdRequest.Builder().Build();
		admobInterstitial.LoadAd(request);
	}

	public void showAdmobBanner () {

		Debug.Log ("Show Banner");
		LoadAdmobBanner ("top");

	}

	public void hideAdmobBanner () {

		// Destroys the current banner but leaves the static reference non-null.
		if (admobBanner != null) {
			admobBanner.Destroy ();
		}
	}

	public void PlayAdmobVideo () {
		
		if (admobRewardBasedVideo.IsLoaded()) {
			admobRewardBasedVideo.Show();
			Debug.Log("Myads : Playing Admob Video");
		} else {
			Debug.Log("Myads : Can't play Admob Video");
		}

	}

	/// <summary>
	/// When nothing is loaded, this requests a load instead, so the call shows nothing this time.
	/// </summary>
	public void ShowAdmobInterstitial ()
	{
		if (admobInterstitial.IsLoaded()) {
			admobInterstitial.Show();
		} else {
			loadAdmobInterstitial ();
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		// Retries the load at once after a failure.
		RequestAdmobRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	/// <summary>
	/// Grants the reward only when the rewarded event came first and a rewarded play had set
	/// rewardUser; rewardAdmob is cleared either way.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		if (rewardAdmob == 1) {
			if(rewardUser == 1) {
				alreadyRewarded = 1;
				rewardUser = 0;
				Debug.Log ("Admob rewarded");
			}
			rewardAdmob = 0;
		}
		print("HandleRewardBasedVideoClosed event received");
		RequestAdmobRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		rewardAdmob = 1;

		// Requests the next video as soon as the reward arrives; the close handler requests one
		// again.
		RequestAdmobRewardBasedVideo ();

	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}

	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		loadAdmobInterstitial ();
	}

	/// <summary>
	/// Only a Finished result with rewardUser at 1 grants the reward; skipped or failed shows leave
	/// rewardUser unchanged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:

			Debug.Log("The ad was successfully shown : " + rewardUser);

			if(rewardUser == 1) {
				alreadyRewarded = 1;
				rewardUser = 0;
				Debug.Log ("Unity Ads rewarded");
			}

			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void playUnityInterstitial () {

		if (Advertisement.IsReady ("Interstitial")) {
			Advertisement.Show ("Interstitial");
		}
	}

	public void playUnityRewardedVideo () {

		ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
		
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo",options);
		}
	}

	public void playAdBetweenInterfaces () {

		// Clearing the flag stops a later finished or closed rewarded ad from granting a reward
		// left pending before this interstitial.
		rewardUser = 0;

		if (Advertisement.IsReady ("Interstitial")) {
			playUnityInterstitial ();
		}

		interstitialShowCount++;

		Debug.Log ("Myads : playAdBetweenInterfaces");

	}

	public void playAdsNoAdmob () {

		rewardUser = 0;

		if (Advertisement.IsReady ("Interstitial")) {
			playUnityInterstitial ();
		}
	}

	/// <summary>
	/// Counts every call, which feeds the AdMob check in isRewardedVideoAvailable.
	/// </summary>
	public void playRewardedVdeo () {

		rewardUser = 1;

		if (Advertisement.IsReady ("rewardedVideo")) {
			playUnityRewardedVideo ();
		}
			
		videoShowCount++;
	}

	/// <summary>
	/// Same as playRewardedVdeo but leaves videoShowCount unchanged.
	/// </summary>
	public void playRewardedVdeo2 () {

		rewardUser = 1;

		if (Advertisement.IsReady ("rewardedVideo")) {
			playUnityRewardedVideo ();
		}

	}

	public bool isRewardedVideoAvailable () {

		bool available = false;

		// AdMob qualifies only when videoShowCount is a multiple of showAdmobInterstitialEvery:
		// with 4, counts 0, 4 and 8 qualify, and 3 falls through to the Unity Ads check. A setting
		// of zero throws DivideByZeroException.
		if (admobRewardBasedVideo.IsLoaded () && videoShowCount % showAdmobInterstitialEvery == 0) {
			available = true;
		} else if (Advertisement.IsReady ("rewardedVideo")) {
			available = true;
		}

		return available;
	}

	/// <summary>
	/// Checks Unity Ads only, ignoring the AdMob video.
	/// </summary>
	public bool isRewardedVideoAvailable2 () {

		bool available = false;

		if (Advertisement.IsReady ("rewardedVideo")) {
			available = true;
		}
		
		return available;
	}

}
