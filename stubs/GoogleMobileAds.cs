// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad service is reached: every
// load succeeds at once, and a shown ad writes a line and raises its events in order.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) => Console.WriteLine("Mobile Ads initialised: " + appId);
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs { }

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			// Every load succeeds at once and raises OnAdLoaded inside the call; the real SDK
			// loads asynchronously and can raise OnAdFailedToLoad, which this stub never does.
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Admob shows a rewarded video");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("Admob loads an interstitial");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Admob shows an interstitial");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class BannerView
	{
		readonly AdPosition position;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.position = position;
		public void LoadAd(AdRequest request) => Console.WriteLine("Admob shows a banner at the " + position);
		public void Destroy() => Console.WriteLine("Admob removes the banner at the " + position);
	}
}
