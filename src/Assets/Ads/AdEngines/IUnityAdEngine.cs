/*
 * Unity Ads engine: placements are addressed by id string, checked with IsReady and shown with
 * UnityAdShowOptions.
 */
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.AdEngines
{
    public interface IUnityAdEngine : IAdEngine
    {
        void Setup(UnityAdsBundleSettings settings);

        void Show(string id, UnityAdShowOptions options);
        bool IsReady(string id);

    }
}
