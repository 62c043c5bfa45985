/*
 * Serializable lists of strings, one each for banner, interest and rewarded video; each starts
 * empty, so callers can add to them without null checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace Assets.Ads.Models{
    
    [Serializable]
    public class AdsCascadeSettings
    {
        public List<string> BannerCascade = new List<string>();
        public List<string> InterestCascade = new List<string>();
        public List<string> RewardedVideoCasade = new List<string>();
        
        public AdsCascadeSettings()
        {
           
        }
    }
}
