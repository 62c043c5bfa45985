/*
 * Rotates a sprite, Image or RawImage by sending an accumulated angle each tick to its own
 * material on the "ts/anim/AdvancedRotationScale" shader.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShaderRotation : UpdateInEditor
{
    public float _RotationSpeed;
    /// <summary>
    /// The accumulated rotation; it grows each frame by _RotationSpeed per second.
    /// </summary>
    float m_currentRotation;
    Material m_Material;
    SpriteRenderer m_spriteRenderer;
    Image m_image;
    RawImage m_rawImage;
    bool m_Inicialized;

    protected override void OnEnable()
    {
        base.OnEnable();
        Refresh();
    }

    void OnValidate()
    {
        if (isActiveAndEnabled == true) {
            Refresh();
        }
    }

    /// <summary>
    /// The first call picks the first component present, in the order SpriteRenderer, Image,
    /// RawImage, and creates the material. Later calls only push and advance the angle, so
    /// components added afterwards are ignored.
    /// </summary>
    void Refresh() 
    {
        if (m_Inicialized == false) {
            m_Inicialized = true;
            if (m_spriteRenderer == null) {
                m_spriteRenderer = GetComponent<SpriteRenderer>();
            }
            if (m_spriteRenderer == null) {
                m_image = GetComponent<Image>();
            }
            if (m_spriteRenderer == null &&  m_image == null) {
                m_rawImage = GetComponent<RawImage>();
            }

            m_Material = new Material(Shader.Find("ts/anim/AdvancedRotationScale"));
        }

        // The angle is sent before it advances, so the shader gets the previous value. OnEnable
        // and inspector edits through OnValidate advance the angle as well.
        m_Material.SetFloat("_rZ",m_currentRotation);

        m_currentRotation+=GetDeltaTime() * _RotationSpeed;

        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial = m_Material;
        } else if (m_image != null) {
            m_image.material = m_Material;
        } else if (m_rawImage != null) {
            m_rawImage.material = m_Material;
        }
    }

    private void OnDestroy() {
        m_Inicialized = false;
        if (m_Material != null)
            DestroyImmediate(m_Material);
    }
    protected override void OnDisable() {
        base.OnDisable();
    }

    protected override void Update2()
    {
        Refresh();
    }
}
