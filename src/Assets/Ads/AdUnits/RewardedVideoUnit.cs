/*
 * Shared rewarded-unit state: m_RewardedState holds CLOSE, REWARDED or SHOWING, and
 * SIGNAL_VIDEO_RESAULT holds the result callback.
 */
using System;
using Assets.Ads.Models;

namespace Assets.Ads.AdUnits
{
		public abstract class RewardedVideoUnit : AdUnit
		{
				protected int m_RewardedState;

				protected const int CLOSE = 0;
				protected const int REWARDED = 1;
				protected const int SHOWING = 2;

				protected Action<bool> SIGNAL_VIDEO_RESAULT;


				protected RewardedVideoUnit (SpecificAdUnit adUnitId) : base (adUnitId)
				{
				
				}
		}
}
