using System;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;
using UnityEngine.Advertisements;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// Over Unity Ads, whose initialisation and placements are shared by the whole app; each show
    /// reports to the callback in its own options.
    /// </summary>
    public class UnityAdEngine : IUnityAdEngine
    {
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };

        public UnityAdEngine()
        {
            Advertisement.OnInitialized += () => OnEngineInitialised(this, EventArgs.Empty);
        }

        /// <summary>
        /// Expects UnityAdsBundleSettings.
        /// </summary>
        public void Setup(AdNetworkBundleSettings settings)
        {
            Setup((UnityAdsBundleSettings)settings);
        }

        public void Setup(UnityAdsBundleSettings settings)
        {
            Advertisement.Initialize(settings.UnityKey);
        }

        public bool Initialised()
        {
            return Advertisement.isInitialized;
        }

        public void Show(string id, UnityAdShowOptions options)
        {
            Advertisement.Show(id, options.Options);
        }

        public bool IsReady(string id)
        {
            return Advertisement.IsReady(id);
        }
    }
}
