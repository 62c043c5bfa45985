/*
 * Converts colors between hex strings, packed 32-bit integers and Unity colors, and compares two
 * colors channel by channel within a small tolerance.
 */
using UnityEngine;
using System.Globalization;

namespace Assets.External_Assets.Utils
{
    public static class ColorHelper
    {
        public static string ColorToHex(Color32 color)
        {
            // Each channel becomes two uppercase hex digits and alpha is dropped, so (255,128,0,a)
            // gives "FF8000".
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        public static Color UIntToColor(uint color)
        {
			// Red is the top byte and alpha the lowest; multiplying each byte by 1/255 maps 0-255
			// to 0-1, so 0xFF0000FF is opaque red.
			float r = (color >> 24 & 0xFF) *0.00392156862f;
			float g = (color >> 16 & 0xFF) *0.00392156862f;
			float b = (color >> 8 & 0xFF) *0.00392156862f;
			float a = (color & 0xFF) *0.00392156862f;
            return new Color(r, g, b, a);
        }

        public static Color HexToColor(string hex)
        {
            // After "0x" and "#" are stripped, the first six characters are read as RGB. Alpha is
            // read only when exactly eight remain and otherwise stays 255; fewer than six make
            // Substring throw.
            hex = hex.Replace("0x", string.Empty);
            hex = hex.Replace("#", string.Empty);
            byte a = 255;
            {

                byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
                byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
                byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
                if (hex.Length == 8)
                {
                    a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
                }

                return new Color32(r, g, b, a);
            }


        }

        public static bool IsEqualTo(this Color me, Color other)
        {
            return MathHelper.EqualsInTolerance(me.r, other.r, 0.0001f) &&
                   MathHelper.EqualsInTolerance(me.g, other.g, 0.0001f) &&
                   MathHelper.EqualsInTolerance(me.b, other.b, 0.0001f) &&
                   MathHelper.EqualsInTolerance(me.a, other.a, 0.0001f);
        }
    }
}
