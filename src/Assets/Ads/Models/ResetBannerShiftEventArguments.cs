/*
 * Event payload carrying a height and a width as floats.
 */
using System;
using JetBrains.Annotations;

namespace Assets.Ads.Models
{
    public class ResetBannerShiftEventArguments : EventArgs
    {
        public float _Height;
        public float _Width;
    }
}
