/*
 * Serializable wrapper holding a list of cascade settings objects.
 */
using System;
using System.Collections.Generic;

namespace Assets.Ads.Models
{
    [Serializable]
    public class AdUnitCascades
    {
        public List<AdsCascadeSettings> AdCascades ;
      }
}
