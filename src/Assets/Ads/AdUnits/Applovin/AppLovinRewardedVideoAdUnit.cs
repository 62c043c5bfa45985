/*
 * Adapts the AppLovin engine's incentivised interstitial to the rewarded unit interface, using its
 * own reward flag and callback rather than RewardedVideoUnit's state. The callback given to a
 * successful Show receives true from the reward event, or false from a close that came without a
 * reward. For example, a reward followed by a close gives true once, and a close alone gives false
 * once. After each close the flag is cleared, and a load starts if nothing is ready.
 */
using System;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using Assets.Ads.Models;
using Assets.Ads.AdEngines;

namespace Assets.Ads.AdUnits.Applovin
{
		public class AppLovinRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
		{
				public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
				public event EventHandler<EventArgs> OnAdLoaded = delegate { };
				public event EventHandler<EventArgs> OnAdOpening = delegate { };
				public event EventHandler<EventArgs> OnAdClosed = delegate { };
				public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

				public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

				public event EventHandler<AdUnitRewardEventArguments> OnRewarded = delegate { };

				private readonly IAppLovinAdEngine _appLovinAdEngine;
				/// <summary>
				/// Holds the callback from the last successful Show; it is invoked with true on
				/// reward, or with false when the video closes without one.
				/// </summary>
				private Action<bool> SIGNAL_VIDEO_RESAULT;

				// Set by a reward, cleared when the video closes.
				private bool m_rewarded;

				public const int LOAD_RETRY = 10;

				// LoadCount
				private int m_loads;

				public AppLovinRewardedVideoAdUnit (SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base (adUnitId)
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
						return _appLovinAdEngine.IsIncentInterstitialReady ();
				}

				public void SetupUnit (RewardedVideoAdSetup setup)
				{
						// Only the closed, loaded and reward events are wired.
						_initialised = true;
						_appLovinAdEngine.OnRewardedVideoClosed += (sender, args) => OnAdClosed (this, args);
						_appLovinAdEngine.OnRewardedVideoLoaded += (sender, args) => OnAdLoaded (this, args);
						_appLovinAdEngine.OnAdRewarded += OnReward;
						_appLovinAdEngine.OnRewardedVideoClosed += HandleRewardedVideoClosed;
				}

				private void HandleRewardedVideoClosed (object sender, EventArgs e)
				{
						if (!m_rewarded) {
								SIGNAL_VIDEO_RESAULT (false);
						}
						m_rewarded = false;
						if (!IsReady ()) {
								Load ();
						}
				}

				/// <summary>
				/// Assumes Show has set a callback.
				/// </summary>
				private void OnReward (object sender, AdRewardEventParams adReward)
				{
						m_rewarded = true;
						// The true result is sent at reward time, before the close arrives,
						// whereas the AdMob rewarded unit waits for the close.
						SIGNAL_VIDEO_RESAULT (true);
						OnRewarded (this, new AdUnitRewardEventArguments { _AdUnit = GetUnitSetup (), Amount = adReward.Amount, Type = adReward.Type });
				}

				public bool Show (Action<bool> callback)
				{
						ShowRequest ();
						if (IsReady ()) {
								// The callback is stored only when a video will show. A false
								// return keeps the earlier callback and only starts a load.
								SIGNAL_VIDEO_RESAULT = callback;
								_appLovinAdEngine.ShowRewardedInterstitial ();
								OnAdShown (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
								m_loads = 0;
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
						_appLovinAdEngine.LoadRewardedInterstitial ();
				}
		}
}
