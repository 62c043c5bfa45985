// Stands in for Google Mobile Ads' AdSize: the two banner sizes the AdMob banner unit asks for.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Sizes are in density-independent points (160 per inch); the smart banner spans the screen
    /// width.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50, false);
        public static readonly AdSize SmartBanner = new AdSize(0, 50, true);

        private readonly int m_Width;
        private readonly int m_Height;
        private readonly bool m_FullWidth;

        private AdSize(int width, int height, bool fullWidth)
        {
            m_Width = width;
            m_Height = height;
            m_FullWidth = fullWidth;
        }

        internal float WidthInPixels()
        {
            return m_FullWidth ? Screen.width : m_Width * Screen.dpi / 160f;
        }

        internal float HeightInPixels()
        {
            return m_Height * Screen.dpi / 160f;
        }

        public override string ToString()
        {
            return m_FullWidth ? "smart banner" : m_Width + "x" + m_Height;
        }
    }
}
