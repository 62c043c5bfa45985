/*
 * Event payload carrying the ad unit that an event refers to.
 */
using System;
using JetBrains.Annotations;

namespace Assets.Ads.Models
{
    public class AdUnitEventArguments : EventArgs
    {
        public SpecificAdUnit _AdUnit;
    }
}
