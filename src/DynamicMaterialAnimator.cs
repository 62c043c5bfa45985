using Assets.External_Assets.Utils.time;
using UnityEngine;

/// <summary>
/// Moves the shine of the DynamicMaterial beside it while enabled, along its timing's 0-1 curve.
/// </summary>
[RequireComponent(typeof(DynamicMaterial))]
public class DynamicMaterialAnimator : MonoBehaviour
{
    [SerializeField]
    private TimingWrapper m_Timing = new TimingWrapper();

    private DynamicMaterial m_DynamicMaterial;

    void OnEnable()
    {
        m_DynamicMaterial = GetComponent<DynamicMaterial>();
        m_Timing.OnEnable();
    }

    void Update()
    {
        m_DynamicMaterial.Shiny.Distortion(m_Timing.Update(Time.deltaTime));
    }
}
