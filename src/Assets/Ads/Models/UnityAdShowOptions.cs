/*
 * Holder for one Unity Advertisements ShowOptions value.
 */
using UnityEngine.Advertisements;

namespace Assets.Ads.Models
{
    public class UnityAdShowOptions
    {
      public  ShowOptions Options;

    }
}
