/*
 * Drives the ads manager that each test's fresh host creates, checking the lines it writes to the
 * console. The tests cover start-up of both ad networks, interstitial loading, rewards counted in
 * alreadyRewarded, banner placement and rewarded-video availability. Several tests set
 * Advertisement.isInitialized to false to send calls down the Admob paths instead of Unity Ads.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// Looked up on every use rather than cached, because each test builds a new host and so a new
	/// manager.
	/// </summary>
	static MyAdsManager Ads => Object.FindObjectOfType<MyAdsManager>();

	[Fact]
	public void StartInitialisesBothNetworksWithTestIds()
	{
		Assert.Contains("Mobile Ads initialised: ca-app-pub-3940256099942544~3347511713", Output);
		Assert.Contains("HandleRewardBasedVideoLoaded event received", Output);
		Assert.Contains("Unity Ads initialised", Output);
		Assert.True(Ads.finishedLoading);
		Ads.ShowAdmobInterstitial();
		Ads.ShowAdmobInterstitial();
		Assert.Equal(2, Count("Admob shows an interstitial"));
		// Two shows give three loads: the one made at start plus one after each show.
		Assert.Equal(3, Count("Admob loads an interstitial"));

		var production = new GameObject("ProductionAds").AddComponent<MyAdsManager>();
		production.useProductionAds = true;
		production.admobAppId = "production-app";
		// One frame lets the new component start, and it uses admobAppId because useProductionAds
		// is set.
		Engine.Frame();
		Assert.Contains("Mobile Ads initialised: production-app", Output);
	}

	[Fact]
	public void InterstitialsClearAPendingRewardAndBannersGoTopOrBottom()
	{
		// With Unity Ads marked uninitialised, these calls go to Admob, and the interstitials
		// between them leave no reward counted.
		Advertisement.isInitialized = false;
		Ads.playRewardedVdeo();
		Ads.playAdBetweenInterfaces();
		Ads.PlayAdmobVideo();
		Ads.playRewardedVdeo();
		Ads.playAdsNoAdmob();
		Ads.PlayAdmobVideo();
		Assert.Equal(0, Ads.alreadyRewarded);
		Advertisement.isInitialized = true;
		Ads.playAdBetweenInterfaces();
		Ads.playAdsNoAdmob();
		// Only the two calls made after Unity Ads is initialised again write the Unity
		// interstitial line.
		Assert.Equal(2, Interstitials);

		Ads.showAdmobBanner();
		Ads.hideAdmobBanner();
		Ads.LoadAdmobBanner("bottom");
		Ads.hideAdmobBanner();
		// Carriage returns are stripped so the expected sequence matches whatever line endings the
		// output uses; "bottom" moves the banner from the Top to the Bottom.
		Assert.Contains("Admob shows a banner at the Top\nAdmob removes the banner at the Top\nAdmob shows a banner at the Bottom\nAdmob removes the banner at the Bottom", Output.Replace("\r", ""));
	}

	[Fact]
	public void RewardedVideosRewardOnlyWhenAskedAndWatched()
	{
		Ads.playRewardedVdeo();
		Assert.Equal(1, Ads.alreadyRewarded);
		Ads.alreadyRewarded = 0;
		Ads.playRewardedVdeo2();
		Assert.Equal(1, Ads.alreadyRewarded);

		// For an Admob video, a reward is counted only after playRewardedVdeo2 has asked for one.
		Advertisement.isInitialized = false;
		Ads.alreadyRewarded = 0;
		Ads.PlayAdmobVideo();
		Assert.Equal(0, Ads.alreadyRewarded);
		Ads.playRewardedVdeo2();
		Ads.PlayAdmobVideo();
		Assert.Equal(1, Ads.alreadyRewarded);
	}

	[Fact]
	public void AvailabilityCountsAdmobEveryFourthVideoAndUnityAlways()
	{
		Assert.True(Ads.isRewardedVideoAvailable() && Ads.isRewardedVideoAvailable2());
		Advertisement.isInitialized = false;
		Assert.False(Ads.isRewardedVideoAvailable2());
		// Of four tries in a row, only one finds an Admob video available.
		int available = 0;
		for (int i = 0; i < 4; i++)
		{
			if (Ads.isRewardedVideoAvailable()) available++;
			Ads.playRewardedVdeo();
		}
		Assert.Equal(1, available);
	}
}
