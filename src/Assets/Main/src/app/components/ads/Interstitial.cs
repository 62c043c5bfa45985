/*
 * Shows an interstitial by trying providers in a fixed order: AdMob floor, Unity, AppLovin, AdMob,
 * then AdColony. The first one ready is shown, and each one that is not ready is asked to load.
 * Placement picks a time gap, and two `SanceInTime` timers use it: one gates reporting a show
 * request and the other gates the attempt itself. The attempt also needs `ShowConsitions` to be
 * true. The show timer is marked expired through `InterestShown` only when a provider shows.
 * `IsReady` and `IsUnityReady` return false, so the Unity step never displays.
 */
using Assets.Ads;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.NordeDor.Unity.Framework.Ads.Events;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using Assets.NordeDor.Unity.Framework.Utils;
using AdColony;

namespace Assets.Main.src.app.components.ads
{
	public class Interstitial: Ad, IInterstitial
	{
		
		private GoogleMobileAds.Api.InterstitialAd m_AdmobIterestial;
		private GoogleMobileAds.Api.InterstitialAd m_AdmobIterestialFloor;
		private AdColony.InterstitialAd _adColonyInterest = null;


		private const string UNIQ_TIME_ID = "sanceInTimeId";
		private const string UNIQ_TIME_ID2 = "sanceInTimeId2";

        /// <summary>
        /// Must be set true from outside before `Show` will try any provider.
        /// </summary>
        public bool ShowConsitions = false;

		

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate{};
		public event EventHandler<EventArgs> OnAdLoaded = delegate{ };
		public event EventHandler<EventArgs> OnAdOpening = delegate{ };
		public event EventHandler<EventArgs> OnAdClosed = delegate{ };
		public event EventHandler<EventArgs> OnAdLeavingApplication = delegate{ };

		public event EventHandler<AdUnitEventArguments> OnAdShown = delegate{ };
		public event EventHandler<AdUnitEventArguments> OnShowRequest  = delegate { };
		public event EventHandler<AdUnitEventArguments> OnAdLoading  = delegate { };

		public static String APPLOVIN = "applovin";
		public static String ADMOB = "admob";
		public static String ADMOB_FLOOR = "admobFloor";
		public static String UNITY = "unity";
		public static String ADCOLONY = "adcolony";

		public Interstitial()
		{
		}

        public override bool IsReady()
		{
		    return false;
		}

		public bool Show(InterestPosition placementZone)
		{
			if (AdsDisabled)
			{
				return false;
			}

            // Gap in seconds by placement: 60 for `InGame` and `End`, 40 for `ExitGame`, 5 for
            // `Test`, 70 for any other.
            float timeElapsed = 70.0f;

            if (placementZone == InterestPosition.InGame || placementZone == InterestPosition.End)
                timeElapsed = 60.0f;
            if (placementZone == InterestPosition.ExitGame)
                timeElapsed = 40.0f;
            if (placementZone == InterestPosition.Test)
                timeElapsed = 5.0f;

            // With last argument false, this timer only decides whether `OnShowRequest` fires for
            // this call.
            if (SanceInTime.Check(UNIQ_TIME_ID2, timeElapsed, 1, false))
			{
				OnShowRequest(this, new AdUnitEventArguments());
			}

            // The timer is checked before the flag; the checks stop at the first false result.
            if (SanceInTime.Check(UNIQ_TIME_ID, timeElapsed, 1, true) && ShowConsitions)
			{
				bool isShow = ShowAdMobFloor();
				if (isShow)
				{
					InterestShown("AdMobFloor");
					return true;
				} else
                {
                    // On each miss the provider is asked to load before the next provider is
                    // tried, so later calls may find it ready.
                    LoadAdMobFloor();
                }

                isShow = ShowUnity();
				if (isShow) 
				{					
					InterestShown("Unity");
					return true;
				} else
				{
					LoadUnity();
				}
				isShow = ShowApplovin();
				if (isShow)
				{
					InterestShown("Applovin");
					return true;
				} else
				{
					LoadApplovin();
				}
				isShow = ShowAdMob();
				if (isShow)
				{
					InterestShown("AdMob");
					return true;
				} else
				{
					LoadAdMob();
				}
				isShow = ShowAdColony();
				if (isShow)
				{
					InterestShown("AdColony");
					return true;
				} else
				{
					LoadAdColony();
				}

				
				// No provider was ready; the show timer is not reset here.
				return false;
			}
			return false;
		}


		private void InterestShown(string provider)
		{
			// Resets the show timer so the next gap counts from this show.
			SanceInTime.SetExpired(UNIQ_TIME_ID);
        }
        
		// ADMOB

		private bool IsAdMobReady()
		{
			return m_AdmobIterestial.IsLoaded();
		}

		private bool IsAdMobFloorReady()
		{
			return m_AdmobIterestialFloor.IsLoaded();
		}

		private bool IsApplovinReady()
		{
			// AppLovin readiness comes from its static preload state, not from a field of this
			// class.
			return AppLovin.HasPreloadedInterstitial();		
		}

		private bool IsAdColonyReady()
		{
		    // AdColony counts as ready only when an ad object exists and has not expired.
		    return _adColonyInterest != null && !_adColonyInterest.Expired;
		}

		private bool IsUnityReady()
		{
			return false;
		}

		private bool ShowAdMob()
		{
			if (IsAdMobReady()) 
			{
				m_AdmobIterestial.Show();
				return true;
			}
			LoadAdMob();
			return false;
		}

		private void LoadAdMob()
		{
			// Each AdMob load uses a new request built by `AnalyticsManager.CreateAdRequest`.
			m_AdmobIterestial.LoadAd(AnalyticsManager.CreateAdRequest());
		}

		private void LoadAdMobFloor()
		{
			m_AdmobIterestialFloor.LoadAd(AnalyticsManager.CreateAdRequest());
		}

		private void HandleInterstitialClosed(object sender, EventArgs e)
		{
			if (!IsAdMobReady()) 
			{
				
			}
		}

		private void HandleInterstitialFloorClosed(object sender, EventArgs e)
		{
			if (!IsAdMobFloorReady()) 
			{
				
			}
		}

		
		private bool ShowAdMobFloor()
		{
			if (IsAdMobFloorReady()) 
			{
				m_AdmobIterestialFloor.Show();
				return true;
			}
			// When not ready, this requests a load and reports failure in the same call.
			LoadAdMobFloor();

			return false;
		}

		// Applovin
				
		private bool ShowApplovin()
		{
			if (IsApplovinReady())
			{
				AppLovin.ShowInterstitial();
				return true;
			}
			LoadApplovin();
			return false;
		}

		private void LoadApplovin()
		{			
			AppLovin.PreloadInterstitial();
		}

        // AdColony

        private bool ShowAdColony()
        {
            if (IsAdColonyReady())
            {
                // Shows the stored AdColony ad object.
                AdColony.Ads.ShowAd(_adColonyInterest);
                return true;
            }

            return false;
        }

        private void LoadAdColony()
        {
        }


        // UnityAds
        private void HandleShowResult (ShowResult result)
		{
		    switch (result)
		    {
		        case ShowResult.Finished:
		        {
                    break;
                }
		        case ShowResult.Skipped:
		        {
                    break;
                }
		        case ShowResult.Failed:
		        {
		            
		            break;
                }
            }
		}

		private bool ShowUnity ()
		{
			if (IsUnityReady())
			{
				
				ShowOptions options = new ShowOptions {
					resultCallback = HandleShowResult
				};

				return true;
			}
			return false;
		}

		private void LoadUnity ()
		{
        }
	}
}
