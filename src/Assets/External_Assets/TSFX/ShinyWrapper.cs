/*
 * Configures a shine effect on a material. SetSettings writes the light values and color, chooses
 * a gradient texture for "_MainTex2" and stores the material, and Distortion and SetColorShiny
 * then change single properties on that stored material. Call SetSettings before either of them,
 * because they use the stored material.
 */
using UnityEngine;
using Assets.External_Assets.TSFX.core;

namespace Assets.External_Assets.TSFX
{
    public class ShinyWrapper
    {
        Material m_Material;
        const string _LightSize="_LightSize";
        const string _Intensity="_Intensity";
        const string _OnlyLight="_OnlyLight";
        const string _LightBump="_LightBump";
        const string _Distortion="_Distortion";
        const string _ColorShiny="_ColorShiny";

        public void SetSettings(Material material, float LightSize, float Intensity, float OnlyLight, float LightBump, int shinyType, Color ColorShiny, Texture2D OverrideShinyType)
        {
            material.SetFloat(_LightSize, LightSize);
            material.SetFloat(_Intensity, Intensity);
            material.SetFloat(_OnlyLight, OnlyLight);
            material.SetColor(_ColorShiny, ColorShiny);
            material.SetFloat(_LightBump, LightBump);

            Texture2D texture2D;
            // shinyType 0 to 3 selects one of four gradients held by the SharedMST instance; any
            // other value, such as -1 or 7, falls back to the same gradient as 0.
            if (shinyType == 0) {
                texture2D = SharedMST.Instance.SHINY_GRADIENT;
            } else if (shinyType == 1) {
                texture2D = SharedMST.Instance.SHINY_GRADIENT_1;
            } else if (shinyType == 2) {
                texture2D = SharedMST.Instance.SHINY_GRADIENT_2;
            } else if (shinyType == 3) {
                texture2D = SharedMST.Instance.SHINY_GRADIENT_3;
            } else {
                texture2D = SharedMST.Instance.SHINY_GRADIENT;
            }

            // A non-null override replaces whichever gradient shinyType chose.
            if (OverrideShinyType != null) {
                texture2D = OverrideShinyType;
            }

            material.SetTexture("_MainTex2", texture2D);
            m_Material = material;
        }
        public void Distortion(float distortion)
        {
            m_Material.SetFloat(_Distortion,distortion);
        }
        public void SetColorShiny(Color color)
        {
            m_Material.SetColor(_ColorShiny,color);
        }
    }
}
