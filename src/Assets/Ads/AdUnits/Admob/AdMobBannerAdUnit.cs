/*
 * Wraps an AdMob banner engine as a banner unit, forwards its events, and tracks whether an ad is
 * loaded and how many loads have failed in a row. SetupUnit must run before Show, because it
 * configures the engine, hooks the handlers and sets _initialised. Load clears the ready flag and
 * goes through the base class, which calls SpecificLoad to request an ad. The loaded handler sets
 * the ready flag and zeroes the fail count. The failed handler raises the count, clears the flag
 * and hides the banner.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Assets.Ads.AdEngines;

namespace Assets.Ads.AdUnits.Admob
{
		public class AdMobBannerAdUnit : AdUnit, IBannerUnit
		{
				public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
				public event EventHandler<EventArgs> OnAdLoaded = delegate { };
				public event EventHandler<EventArgs> OnAdOpening = delegate { };
				public event EventHandler<EventArgs> OnAdClosed = delegate { };
				public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
				public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

				private readonly IAdMobBannerAdEngine m_Banner;

				private bool _isLoaded;
				private BannerAdSize _adSize;
				private int _loadFails;

				public AdMobBannerAdUnit (SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base (adUnitId)
				{
						m_Banner = adEngineFactory.GetAdMobBanner ();
				}

				public bool IsReady ()
				{
						return _isLoaded;
				}

				public BannerAdSize GetSize ()
				{
						return _adSize;
				}

				public void SetupUnit (BannerAdUnitSetup setup)
				{
						_adSize = setup.AdSize;
						m_Banner.SetupAd (setup.AdUnitId, ConvertSize (setup.AdSize), (AdPosition)setup.AdPosition);
						m_Banner.OnAdOpening += (sender, args) => OnAdOpening (this, args);
						m_Banner.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication (this, args);
						m_Banner.OnAdLoaded += AdMobBannerLoaded;
						m_Banner.OnAdClosed += AdMobBannerClosed;
						m_Banner.OnAdFailedToLoad += AdMobBannerFailedToLoad;
						// The banner starts hidden, and Show is the call in this class that
						// reveals it.
						m_Banner.Hide ();
						_initialised = true;
				}

				public void Show ()
				{
						CheckInitialised ();
						ShowRequest ();
						m_Banner.Show ();
						OnAdShown (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
				}

				public void Hide ()
				{
						m_Banner.Hide ();
				}

				/// <summary>
				/// Clears the ready flag before loading, so IsReady reports false until the engine
				/// raises its loaded event. If the engine is not initialised yet, the flag stays
				/// false while the base class waits.
				/// </summary>
				public override void Load ()
				{
						_isLoaded = false;
						base.Load ();
				}

				protected override IAdEngine GetEngine ()
				{
						return m_Banner;
				}

				protected override void SpecificLoad ()
				{
						var request = AnalyticsManager.CreateAdRequest ();
						m_Banner.LoadAd (request);
				}

				public void AdMobBannerLoaded (object sender, EventArgs args)
				{
						_loadFails = 0;
						_isLoaded = true;
						OnAdLoaded (sender, args);
				}

				public void AdMobBannerClosed (object sender, EventArgs args)
				{
						m_Banner.Hide ();
						OnAdClosed (sender, args);
				}

				public void AdMobBannerFailedToLoad (object sender, AdFailedToLoadEventArgs args)
				{
						_loadFails++;
						_isLoaded = false;
						m_Banner.Hide ();
						OnAdFailedToLoad (sender, args);
				}

				private AdSize ConvertSize (BannerAdSize adSize)
				{
						// Only SmartBanner maps to its own size, and every other BannerAdSize
						// value falls back to the standard banner.
						if (adSize == BannerAdSize.SmartBanner) {
								return AdSize.SmartBanner;
						} else {
								return AdSize.Banner;
						}
				}

				public float GetHeightInPixels ()
				{
						return m_Banner.GetHeight ();
				}

				public float GetWidthInPixels ()
				{
						return m_Banner.GetWidth ();
				}

				/// <summary>
				/// Returns the number of failures since the last successful load. With resetCounter
				/// true it zeroes the count first, so the call returns 0.
				/// </summary>
				public int FailsCount (bool resetCounter = false)
				{
						if (resetCounter) {
								_loadFails = 0;
						}
						return _loadFails;
				}
		}
}
