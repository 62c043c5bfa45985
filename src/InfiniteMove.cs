/*
 * Scrolls a texture on a renderer through a private material on the "ts/anim/InfiniteMove2"
 * shader, reached through a RendererWrapper. OnEnable creates the material and wrapper once,
 * installs the material and applies the mask and blend settings. Update2, run from the
 * UpdateInEditor base, advances the offsets each tick and writes offset, scale and brightness.
 * OnDisable puts the shared default material back, and OnDestroy also destroys the private
 * material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Assets.External_Assets.TSFX.core;


public class InfiniteMove:UpdateInEditor
{
    public float _OffsetXSpeed;
    public float _OffsetYSpeed;
    public float _OffsetX;
    public float _OffsetY;
    public Vector2 ZoneY;
    public Vector2 ZoneX;
    public Texture2D _Mask;
    public float _ScaleX = 1;
    public float _ScaleY = 1;

    public bool _BlendModeAdd ;
    public float _Brightness = 1 ;
    public const string _MainTex = "_MainTex";
    public const string _MainTex2 = "_MainTex2";
    public const string K_ALPHA_MASK = "ALPHA_MASK";
    



    RendererWrapper m_RendererWrapper;
    Material m_Material;
    public const string _OffsetXKey = "_OffsetX";
    public const string _OffsetYKey = "_OffsetY";
    public const string _BrightnessKey = "_Brightness";

    /// <summary>
    /// Mask and blend mode are applied only here, so changes to _Mask or _BlendModeAdd appear after
    /// the next enable. With no mask, the ALPHA_MASK keyword is switched off. The blend is either
    /// normal alpha blending or additive, with One as the destination factor.
    /// </summary>
    void Refresh()
    {
        if (_Mask != null) {
            m_Material.EnableKeyword(K_ALPHA_MASK);
            m_Material.SetTexture(_MainTex2,_Mask);
        } else {
            m_Material.DisableKeyword(K_ALPHA_MASK);
        }

        if (_BlendModeAdd == false) {
            m_Material.SetInt("MySrcMode",(int)BlendMode.SrcAlpha);
            m_Material.SetInt("MyDstMode",(int)BlendMode.OneMinusSrcAlpha);

        } else {
            m_Material.SetInt("MySrcMode",(int)BlendMode.SrcAlpha);
            m_Material.SetInt("MyDstMode",(int)BlendMode.One);
        }
    }
    /// <summary>
    /// Non-null after the first OnEnable and used only as a flag, so OnDestroy skips cleanup for a
    /// component that never set up its material.
    /// </summary>
    Color? m_Inicialized;
    protected override void OnEnable()
    {
        if (m_Material == null) {
            m_Material = new Material(Shader.Find("ts/anim/InfiniteMove2"));
        }
        if (m_RendererWrapper == null) {
            m_RendererWrapper = new RendererWrapper();
            m_RendererWrapper.SetGameObject(gameObject);
        }
        m_RendererWrapper.SetMaterial(m_Material);

        m_Inicialized = new Color();

        base.OnEnable();

        Refresh();
    }
    void OnDestroy()
    {
        if (m_Inicialized != null) {
            m_RendererWrapper.SetMaterial(SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
            m_RendererWrapper = null;
            DestroyImmediate(m_Material);
        }
    }
    protected override void OnDisable()
    {
        m_RendererWrapper.SetMaterial(SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);


        base.OnDisable();
    }

    protected override void  Update2()
    {
        float dt = GetDeltaTime();

        _OffsetX += (dt * _OffsetXSpeed);
        _OffsetY += (dt * _OffsetYSpeed);

        // When a zone's two ends differ, moving past x in the direction of motion sets the offset
        // to y. For example, ZoneX (1,0) at speed 0.5 climbs from 0 past 1 and restarts at 0.
        // Equal ends mean no wrapping.
        if (ZoneX.x != ZoneX.y) {
            if (_OffsetXSpeed > 0) {
                if (_OffsetX > ZoneX.x) {
                    _OffsetX = ZoneX.y;
                }
            } else if (_OffsetXSpeed < 0) {
                if (_OffsetX < ZoneX.x) {
                    _OffsetX = ZoneX.y;
                }
            }
        }

        if (ZoneY.x != ZoneY.y) {
            if (_OffsetYSpeed>0) {
                if (_OffsetY > ZoneY.x) {
                    _OffsetY = ZoneY.y;
                }
            } else if (_OffsetYSpeed < 0) {
                if (_OffsetY < ZoneY.x) {
                    _OffsetY = ZoneY.y;
                }
            }
        }

        m_Material.SetFloat(_BrightnessKey,_Brightness);
        m_Material.SetTextureOffset(_MainTex,new Vector2(_OffsetX,_OffsetY));
        m_Material.SetTextureOffset(_MainTex,new Vector2(_OffsetX,_OffsetY));

        m_Material.SetTextureScale(_MainTex,new Vector2(_ScaleX,_ScaleY));
    }
}
