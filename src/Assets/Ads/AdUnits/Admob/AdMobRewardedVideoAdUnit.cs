/*
 * Adapts an AdMob rewarded-video engine to the rewarded unit interface, forwards engine events,
 * and reports each shown video's outcome through the callback passed to Show. It uses the state
 * field and constants of RewardedVideoUnit. Show sets SHOWING, a reward sets REWARDED, and the
 * close handler reports true or false from that state, then sets CLOSE and starts the next load.
 * SetupUnit must run first, and it stores the unit id that SpecificLoad sends with every load
 * request.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Assets.Ads.AdEngines;

namespace Assets.Ads.AdUnits.Admob
{
		public class AdMobRewardedVideoAdUnit : RewardedVideoUnit, IRewardedVideoUnit
		{
				public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
				public event EventHandler<EventArgs> OnAdLoaded = delegate { };
				public event EventHandler<EventArgs> OnAdOpening = delegate { };
				public event EventHandler<EventArgs> OnAdClosed = delegate { };
				public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

				public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

				public event EventHandler<AdUnitRewardEventArguments> OnRewarded = delegate { };

				private string RewardedVideoId;

				private IAdMobRewardedVideoAdEngine m_RewardBasedVideoAdClient;

				public AdMobRewardedVideoAdUnit (SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base (adUnitId)
				{
						m_RewardBasedVideoAdClient = adEngineFactory.GetAdMobRewardedVideo ();
				}

				public string GetUnitId ()
				{
						return RewardedVideoId;
				}

				public bool IsReady ()
				{
						CheckInitialised ();
						return m_RewardBasedVideoAdClient.IsLoaded ();
				}

				public void SetupUnit (RewardedVideoAdSetup setup)
				{
						RewardedVideoId = setup.AdUnitId;
						// The engine's Setup takes no id. The id is kept in RewardedVideoId and
						// sent with each LoadAd instead.
						m_RewardBasedVideoAdClient.Setup ();
						m_RewardBasedVideoAdClient.OnAdLoaded += (sender, args) => OnAdLoaded (this, args);
						m_RewardBasedVideoAdClient.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad (this, args);
						m_RewardBasedVideoAdClient.OnAdOpening += (sender, args) => OnAdOpening (this, args);
						m_RewardBasedVideoAdClient.OnAdClosed += (sender, args) => OnAdClosed (this, args);
						m_RewardBasedVideoAdClient.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication (this, args);

						m_RewardBasedVideoAdClient.OnAdRewarded += HandleRewardBasedVideoRewarded;
						m_RewardBasedVideoAdClient.OnAdClosed += HandleRewardBasedVideoClosed;

						_initialised = true;
				}

				private void HandleRewardBasedVideoRewarded (object sender, AdRewardEventParams args)
				{
						// This only flags the reward. The callback is invoked later by the close
						// handler.
						m_RewardedState = REWARDED;
						OnRewarded (this, new AdUnitRewardEventArguments { _AdUnit = GetUnitSetup (), Amount = args.Amount, Type = args.Type });
				}

				/// <summary>
				/// Reports to the callback stored by Show: watched only if a reward arrived since
				/// Show set SHOWING; a close without reward reports false.
				/// </summary>
				private void HandleRewardBasedVideoClosed (object sender, EventArgs e)
				{
						if (m_RewardedState == REWARDED) {
								SIGNAL_VIDEO_RESAULT (true);
						} else {
								SIGNAL_VIDEO_RESAULT (false);
						}
						m_RewardedState = CLOSE;
						// Reloads after every close, whereas the interstitial units reload only
						// when nothing is ready.
						Load ();
				}

				public bool Show (Action<bool> callback)
				{
						ShowRequest ();
						if (IsReady ()) {
								// The callback is replaced only when a video will really show. A
								// false return leaves the previous callback in place.
								SIGNAL_VIDEO_RESAULT = callback;
								m_RewardedState = SHOWING;
								m_RewardBasedVideoAdClient.Show ();
								OnAdShown (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
								return true;
						}
						Load ();
						return false;
				}

				protected override IAdEngine GetEngine ()
				{
						return m_RewardBasedVideoAdClient;
				}

				protected override void SpecificLoad ()
				{
						m_RewardBasedVideoAdClient.LoadAd (AnalyticsManager.CreateAdRequest (), RewardedVideoId);
				}
		}
}
