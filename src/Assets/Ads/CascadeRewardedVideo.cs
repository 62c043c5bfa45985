/*
 * Shows a rewarded video from a cascade of units, trying them in setup order until one accepts the
 * show. Each unit's reward event is forwarded through this class's `OnRewarded` with the unit as
 * sender. The caller's callback is handed to every unit that is tried.
 */
using System;
using System.Collections.Generic;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Events;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;

namespace Assets.Ads
{
    public class CascadeRewardedVideo : CascadeAdBase<IRewardedVideoUnit>, IRewardedVideo
    {
        public event EventHandler<AdUnitRewardEventArguments> OnRewarded = delegate { };

        public CascadeRewardedVideo(List<SpecificAdUnit> adUnits, List<String> cascade, IAdEngineFactory engineFactory) : base(adUnits, cascade, engineFactory)
        {
        }

        protected override void SetupUnit(IRewardedVideoUnit adUnit, SpecificAdUnit unit)
        {
            adUnit.SetupUnit(new RewardedVideoAdSetup
            {
                AdUnitId = unit.UnitId
            });
            // Forwards with the unit as sender, so listeners can tell which unit paid the reward.
            adUnit.OnRewarded += (sender, args) =>
            {
                OnRewarded(adUnit, args);
            };

        }

        public bool Show(Action<bool> callback)
        { 
            // The show request is raised before any unit is tried, whether or not one ends up
            // showing.
            ShowRequest();
            var queue = new Queue<IRewardedVideoUnit>(_adSetupOrder);
            bool isShown = false;
            while (!isShown && queue.Count > 0)
            {
                var showReward = queue.Dequeue();
                // Units that cannot show return false and the next one is tried with the same
                // callback.
                isShown = showReward.Show(callback);  
            }
            return isShown;
        }
    }
}
