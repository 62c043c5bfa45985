/*
 * Event payload that adds a reward type and amount to the ad unit.
 */
using System;

namespace Assets.Ads.Models
{
    public class AdUnitRewardEventArguments : AdUnitEventArguments
    {
        public string Type { get; set;  }
        public double Amount { get; set;  }
    }
}
