/*
 * Base contract that the network engine interfaces extend: Setup takes base settings, Initialised
 * reports readiness, and OnEngineInitialised signals it.
 */
using System;
using Assets.Ads.Models;

namespace Assets.Ads.AdEngines
{
    public interface IAdEngine
    {
        void Setup(AdNetworkBundleSettings settings);

        bool Initialised();

        event EventHandler<EventArgs> OnEngineInitialised;
    }
}
