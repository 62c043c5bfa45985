using Assets.External_Assets.TSFX;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a shine on its object's Image while enabled; the Image gets its own material back when
/// disabled.
/// </summary>
[RequireComponent(typeof(Image))]
public class DynamicMaterial : MonoBehaviour
{
    private const string SHADER = "ts/anim/Shiny";

    [SerializeField]
    private float m_LightSize = 0.3f;

    [SerializeField]
    private float m_Intensity = 1.0f;

    [SerializeField]
    private float m_OnlyLight = 0.0f;

    [SerializeField]
    private float m_LightBump = 0.0f;

    [SerializeField]
    private int m_ShinyType = 0;

    [SerializeField]
    private Color m_ColorShiny = Color.white;

    [SerializeField]
    private Texture2D m_OverrideShinyType;

    private Material m_Material;
    private ShinyWrapper m_ShinyWrapper;

    /// <summary>
    /// The shine's material settings, which a DynamicMaterialAnimator moves.
    /// </summary>
    public ShinyWrapper Shiny
    {
        get
        {
            Build();
            return m_ShinyWrapper;
        }
    }

    void OnEnable()
    {
        Build();
        GetComponent<Image>().material = m_Material;
    }

    void OnDisable()
    {
        // No material on an Image means its default one.
        GetComponent<Image>().material = null;
    }

    /// <summary>
    /// Built on first use, so that a DynamicMaterialAnimator can move the shine whichever of the
    /// two is enabled first.
    /// </summary>
    private void Build()
    {
        if (m_ShinyWrapper != null)
            return;

        m_Material = new Material(Shader.Find(SHADER));
        m_ShinyWrapper = new ShinyWrapper();
        m_ShinyWrapper.SetSettings(m_Material, m_LightSize, m_Intensity, m_OnlyLight, m_LightBump, m_ShinyType, m_ColorShiny, m_OverrideShinyType);
    }
}
