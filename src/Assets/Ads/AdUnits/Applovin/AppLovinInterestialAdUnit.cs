/*
 * Adapts the AppLovin engine's interstitial calls to the interstitial unit interface. A load
 * preloads an interstitial, and readiness asks the engine whether one is preloaded. Show displays
 * the interstitial, or starts a preload when none is ready. Only the engine's loaded and closed
 * events are forwarded. After each close the unit preloads again if nothing is ready.
 */
using System;
using GoogleMobileAds.Api;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Assets.Ads.AdEngines;

namespace Assets.Ads.AdUnits.Applovin
{
		public class AppLovinInterestialAdUnit : AdUnit, IInterstitialUnit
		{
				public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
				public event EventHandler<EventArgs> OnAdLoaded = delegate { };
				public event EventHandler<EventArgs> OnAdOpening = delegate { };
				public event EventHandler<EventArgs> OnAdClosed = delegate { };
				public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
				public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

				private readonly IAppLovinAdEngine _appLovinAdEngine;

				public AppLovinInterestialAdUnit (SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base (adUnitId)
				{
						_appLovinAdEngine = adEngineFactory.GetAppLovin ();
				}

				public string GetUnitId ()
				{
						return "";
				}

				public bool IsReady ()
				{
						CheckInitialised ();
						return _appLovinAdEngine.HasPreloadedInterstitial ();
				}

				public void SetupUnit (InterestialAdUnitSetup setup)
				{
						// Setting _initialised is what lets IsReady, Show and Load run without
						// throwing.
						_initialised = true;
						_appLovinAdEngine.OnIterestialClosed += (sender, args) => OnAdClosed (this, args);
						_appLovinAdEngine.OnInterestialLoaded += (sender, args) => OnAdLoaded (this, args);

						_appLovinAdEngine.OnIterestialClosed += HandleInterstitialClosed;
				}

				private void HandleInterstitialClosed (object sender, EventArgs e)
				{
						if (!IsReady ()) {
								Load ();
						}
				}

				public bool Show ()
				{
						// OnShowRequest fires on every call, including calls that return false and
						// only trigger a preload.
						ShowRequest ();
						if (IsReady ()) {
								_appLovinAdEngine.ShowInterstitial ();
								OnAdShown (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
								return true;
						}
						Load ();
						return false;
				}

				protected override IAdEngine GetEngine ()
				{
						return _appLovinAdEngine;
				}

				protected override void SpecificLoad ()
				{
						_appLovinAdEngine.PreloadInterstitial ();
				}
		}
}
