/*
 * The bound is inclusive: a=1, b=1.5 and tolerance 0.5 give true.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public static class MathHelper
    {
        public static bool EqualsInTolerance(float a, float b, float tolerance)
        {
            return Mathf.Abs(a - b) <= tolerance;
        }
    }
}
