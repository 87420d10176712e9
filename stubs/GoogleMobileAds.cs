// Stand-in for the Google Mobile Ads Unity SDK (GoogleMobileAds.Api): a plain ad service where every
// load succeeds at once and every show opens and closes at once, printing one line per visible effect.
using System;

// Failed-to-load and leaving-application events are never raised here.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Console.WriteLine("[ads] initialized " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The device id is ignored here; the real builder records it so that device gets test
			/// ads.
			/// </summary>
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
		public static readonly AdSize IABBanner = new AdSize(468, 60);
		public static readonly AdSize Leaderboard = new AdSize(728, 90);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	// Only named by the game's IAdLoaderClient interface.
	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		private AdPosition m_position;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_position = position;
		}

		/// <summary>
		/// Fires OnAdLoaded at once and never fails, unlike the real SDK, which loads over the
		/// network and may raise OnAdFailedToLoad later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[ads] banner shown " + m_position);
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			Console.WriteLine("[ads] banner removed");
		}
	}

	public class InterstitialAd
	{
		private string m_adUnitId;
		private bool m_bLoaded = false;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			m_adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			m_bLoaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return m_bLoaded;
		}

		/// <summary>
		/// Opening and closing fire back to back here; in the real SDK, OnAdClosed waits until the
		/// user dismisses the ad.
		/// </summary>
		public void Show()
		{
			if (!m_bLoaded)
				return;

			// The unit id tells a house ad from a regular one.
			Console.WriteLine("[ads] interstitial shown " + m_adUnitId);
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			m_bLoaded = false;
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			m_bLoaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd sInstance = new RewardBasedVideoAd();
		private bool m_bLoaded = false;

		public static RewardBasedVideoAd Instance { get { return sInstance; } }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			m_bLoaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return m_bLoaded;
		}

		public void Show()
		{
			if (!m_bLoaded)
				return;

			Console.WriteLine("[ads] rewarded video shown");
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			if (OnAdStarted != null)
				OnAdStarted(this, EventArgs.Empty);

			// A fixed reward of amount 1 is granted at once, whereas the real SDK pays the ad
			// unit's configured reward once the video is watched.
			Reward reward = new Reward();
			reward.Type = "reward";
			reward.Amount = 1;
			Console.WriteLine("[ads] reward " + reward.Amount);
			if (OnAdRewarded != null)
				OnAdRewarded(this, reward);

			m_bLoaded = false;
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
	}
}
