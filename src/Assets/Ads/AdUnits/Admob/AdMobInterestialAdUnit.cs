/*
 * Adapts an AdMob interstitial engine to the interstitial unit interface and re-raises each engine
 * event with this unit as sender. Readiness is read from the engine rather than stored here. Show
 * reports whether an ad was actually displayed, and starts a load instead when none is loaded.
 * After each close the unit reloads if the engine has nothing loaded, so a later Show can succeed.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Assets.Ads.AdEngines;

namespace Assets.Ads.AdUnits.Admob
{
		public class AdMobInterestialAdUnit : AdUnit, IInterstitialUnit
		{
				public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
				public event EventHandler<EventArgs> OnAdLoaded = delegate { };
				public event EventHandler<EventArgs> OnAdOpening = delegate { };
				public event EventHandler<EventArgs> OnAdClosed = delegate { };
				public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
				public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

				private string _interetUnitId;
				private readonly IAdMobInterestAdEngine m_AdmobIterestial;

				public AdMobInterestialAdUnit (SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base (adUnitId)
				{
						m_AdmobIterestial = adEngineFactory.GetAdMobInterest ();
				}

				public string GetUnitId ()
				{
						return _interetUnitId;
				}

				public bool IsReady ()
				{
						CheckInitialised ();
						return m_AdmobIterestial.IsLoaded ();
				}

				public void SetupUnit (InterestialAdUnitSetup setup)
				{
						_interetUnitId = setup.AdUnitId;
						m_AdmobIterestial.Setup (setup.AdUnitId);
						m_AdmobIterestial.OnAdLoaded += (sender, args) => OnAdLoaded (this, args);
						m_AdmobIterestial.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad (this, args);
						m_AdmobIterestial.OnAdOpening += (sender, args) => OnAdOpening (this, args);
						m_AdmobIterestial.OnAdClosed += (sender, args) => OnAdClosed (this, args);
						m_AdmobIterestial.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication (this, args);

						// A second close handler refills the unit so that a later Show finds an ad
						// ready.
						m_AdmobIterestial.OnAdClosed += HandleInterstitialClosed;
						_initialised = true;
				}

				private void HandleInterstitialClosed (object sender, EventArgs e)
				{
						if (!IsReady ()) {
								Load ();
						}
				}

				public bool Show ()
				{
						// OnShowRequest fires even when nothing is ready and the call returns
						// false. IsReady throws InvalidOperationException if SetupUnit has not
						// run.
						ShowRequest ();
						if (IsReady ()) {
								m_AdmobIterestial.Show ();
								OnAdShown (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
								return true;
						}
						Load ();
						return false;
				}

				protected override IAdEngine GetEngine ()
				{
						return m_AdmobIterestial;
				}

				protected override void SpecificLoad ()
				{
						m_AdmobIterestial.LoadAd (AnalyticsManager.CreateAdRequest ());
				}
		}
}
