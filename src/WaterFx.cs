/*
 * Animates water through a private material on "ts/animation/WaterShader". The material receives
 * main, distortion and bubble textures plus distortion, brightness and color settings, and Update2
 * scrolls the main and distortion textures through a RendererWrapper. OnEnable runs Init, which
 * creates the wrapper, and then Refresh; OnDisable and OnDestroy put the wrapper's default
 * material back. SetBrightnesAnimation starts an eased brightness change that Update2 steps each
 * tick.
 */
using UnityEngine;
using Assets.External_Assets.TSFX.core;

[ExecuteInEditMode]
public class WaterFx : UpdateInEditor
{
    public float _Brightness = 1 ;
    public Color _Color = new Color(1,1,1,1);
    string textureName = "_MainTex";
    public Texture2D _MainTexture;
    public Vector2 uvMainTextureAnimaRate = new Vector2(1,0);
    public float _DisortX = 1;
    public float _DisortY = 1;


    Vector2 uvOffset = Vector2.zero;
    string textureName2 = "_DistortTex";
    public Texture2D _DistortTexture;
    public Vector2 uvDistortAnimRate = new Vector2(1,0);
    public Texture2D _BubbleTexture;



    protected Material m_material;
    protected RendererWrapper m_RendererWrapper;

    Vector2 uvOffset2 = Vector2.zero;


    /// <summary>
    /// Null until Init runs. Only whether it is null matters: OnDestroy uses it to skip cleanup for
    /// a component that was never set up.
    /// </summary>
    Color? m_Inicialized;

    /// <summary>
    /// Both scroll offsets restart at zero on every Refresh. OnEnable reaches Refresh twice, once
    /// through Init and once directly.
    /// </summary>
    void Refresh() {
        uvOffset2 = Vector2.zero;
        uvOffset = Vector2.zero;

        m_RendererWrapper.SetMaterial(GetMaterial());
        GetMaterial().SetFloat("_DistortX",_DisortX);
        GetMaterial().SetFloat("_DistortY",_DisortY);

        GetMaterial().SetTexture("_MainTex", _MainTexture);
        GetMaterial().SetTexture("_DistortTex", _DistortTexture);
        GetMaterial().SetTexture("_BubbleTex", _BubbleTexture);
        SetBrightness( _Brightness );
        SetColor(_Color);
        // When the wrapper reports an Image, an error is logged instead of setting a texture;
        // other renderers get _MainTexture directly.
        if (m_RendererWrapper.IsImage()) {
            Debug.LogError("Image nieje podporovany, skus raw image");
        } else {
            m_RendererWrapper.SetTexture(_MainTexture);
        }
    }

    public Material GetMaterial() {
        if (m_material == null) {
            m_material = new Material(Shader.Find("ts/animation/WaterShader"));
        }
        return m_material;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        Init();
        Refresh();
    }

    public void Init() {

        if (m_Inicialized == null) {
            m_Inicialized = new Color();
        }
        if (m_RendererWrapper == null) {
            m_RendererWrapper = new RendererWrapper();
            m_RendererWrapper.SetGameObject(gameObject);
        }
        Refresh();
    }


    protected override void OnDisable()
    {
        base.OnDisable();
        m_RendererWrapper.SetMaterialDefault();
    }
    void OnDestroy()
    {
        if (m_Inicialized != null) {
            m_RendererWrapper.SetMaterialDefault();
            m_RendererWrapper = null;
            DestroyImmediate(m_material);
            m_material = null;
        }
        m_Inicialized = null;
    }

    public void SetColor(Color color)
    {
        m_RendererWrapper.SetColor(color);
    }

    public Color Color {
        get { return _Color;}
        set { _Color = value; SetColor(value);}
    }

    public void SetBrightness(float value) 
    {
        _Brightness = value;
        // The shader gets value × 2 + 1, so 0 gives 1 and 1 gives 3. This writes m_material
        // directly, so GetMaterial must already have run, as Refresh ensures.
        m_material.SetFloat("_BrightnessM",value * 2 + 1);
    }

    float m_time;
    float m_totalDuration;
    float m_brightnesTo;
    float m_startBightness;
    public void SetBrightnesAnimation(float to, float duration) {
        m_time = duration;
        m_totalDuration = duration;
        m_brightnesTo = to;
        m_completed = false;
        m_startBightness = _Brightness;
    }
    bool m_completed = true;
    protected override void Update2()
    {
        if ( m_completed == false) {
            m_time-= GetDeltaTime();

            // rate goes from 0 to 1 as m_time counts down, and sin(rate × π/2) eases it out. For a
            // 2-second change from 0 to 1, after 1 s rate is 0.5 and brightness about 0.71. When
            // m_time reaches zero the exact target is set.
            float rate = m_time/m_totalDuration;
            rate = 1 - rate;

            rate =  Mathf.Sin(rate * 1.57079f);

            SetBrightness(Mathf.Lerp(m_startBightness, m_brightnesTo,rate));

            if (m_time<=0) {
                SetBrightness(m_brightnesTo);
                m_completed = true;
            }
        }
        base.Update2();

        // Offsets reset to zero as soon as any component's magnitude passes 200, which keeps them
        // bounded.
        if (Mathf.Abs(uvOffset2.x) > 200 || Mathf.Abs(uvOffset2.y) > 200 || Mathf.Abs(uvOffset.x) > 200 ||Mathf.Abs(uvOffset.y) > 200 ) {
            uvOffset2 = Vector2.zero;
            uvOffset = Vector2.zero;
        }

        // Scrolling steps by unscaled time, so it keeps moving at a time scale of 0; the
        // brightness animation steps by GetDeltaTime instead.
        uvOffset += ( uvMainTextureAnimaRate ) * Time.unscaledDeltaTime;
        uvOffset2 += ( uvDistortAnimRate ) * Time.unscaledDeltaTime;
        m_RendererWrapper.SetTexturOffset(textureName,uvOffset);
        m_RendererWrapper.SetTexturOffset(textureName2,uvOffset2);
    }

    float _to = 1;
    float _time = 1;



}
