using System.Linq;
using Assets.Ads;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Scriptableobjects;
using UnityEngine;

namespace Nordedor.Ads.Framework.Ads
{
    /// <summary>
    /// Scene component of the ad layer: the ad id settings, the cascade order for each bundle, and
    /// the banner, interstitial and rewarded video cascades of one bundle.
    /// </summary>
    public class AdsHelper : MonoBehaviour
    {
        public static AdsHelper Instance;

        public string _Bundle;

        public AdIdSettings _IdSettings;

        /// <summary>
        /// AdCascades[i] is the cascade order for _IdSettings._Bundles[i].
        /// </summary>
        [SerializeField]
        public AdUnitCascades _Cascades;

        private IAdEngineFactory _factory;
        private CascadeBanner _banner;
        private CascadeInterestial _interstitial;
        private CascadeRewardedVideo _rewardedVideo;

        /// <summary>
        /// The three cascades are built by Initialise, or for _Bundle on first use when Initialise
        /// was never called.
        /// </summary>
        public CascadeBanner Banner
        {
            get
            {
                BuildIfMissing();
                return _banner;
            }
        }

        public CascadeInterestial Interstitial
        {
            get
            {
                BuildIfMissing();
                return _interstitial;
            }
        }

        public CascadeRewardedVideo RewardedVideo
        {
            get
            {
                BuildIfMissing();
                return _rewardedVideo;
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Builds the three cascades for the bundle, which becomes _Bundle. Their units start
        /// loading once their networks are set up (SetupAdNetworks), so this may come first.
        /// </summary>
        public void Initialise(string bundle)
        {
            _Bundle = bundle;
            // Before SetFactory any factory serves: engines read their network's state from its SDK.
            var factory = _factory ?? new AdEngineFactory();
            var adUnits = _IdSettings.GetAdUnits(bundle);
            var cascades = _Cascades.AdCascades[_IdSettings._Bundles.IndexOf(bundle)];
            _banner = new CascadeBanner(adUnits, cascades.BannerCascade, factory);
            // No time constraint function, so every placement waits the cascade's default gap.
            _interstitial = new CascadeInterestial(adUnits, cascades.InterestCascade, factory, null);
            _rewardedVideo = new CascadeRewardedVideo(adUnits, cascades.RewardedVideoCasade, factory);
        }

        /// <summary>
        /// Used by cascades built after this call; cascades already built are kept, so their
        /// subscribers stay.
        /// </summary>
        public void SetFactory(IAdEngineFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Sets up each enabled network with its settings for the bundle; this starts its SDK, once.
        /// </summary>
        public static void SetupAdNetworks(IAdEngineFactory factory, AdIdSettings idSettings, string bundle)
        {
            foreach (var network in idSettings._AdNetworkSettings.Where(x => x.Enabled).Select(x => x.Network))
            {
                factory.GetEngine(network).Setup(idSettings.GetNetworkAdUnits(network, bundle));
            }
        }

        private void BuildIfMissing()
        {
            if (_banner == null)
            {
                Initialise(_Bundle);
            }
        }
    }
}
