using UnityEngine;

/// <summary>
/// Scales the canvas so that its width matches the reference width on any screen, and moves the
/// UI's bottom up over a banner.
/// </summary>
public class CanvasScalerCustom : MonoBehaviour
{
    public static CanvasScalerCustom Instance;

    public RectTransform _Canvas;

    [SerializeField]
    private Vector2 m_ReferenceResolution = new Vector2(1280, 720);

    /// <summary>
    /// World units per canvas unit, the canvas's scale.
    /// </summary>
    public float _CanvasScaleX { get; private set; }

    /// <summary>
    /// Banner height in screen pixels; the canvas loses that much height at its bottom.
    /// </summary>
    public float _ShiftYBottom
    {
        get { return m_ShiftYBottom; }
        set
        {
            // Only the change is applied, so a banner of another size or none moves it back.
            float shift = (value - m_ShiftYBottom) / m_PixelsPerUnit;
            m_ShiftYBottom = value;

            _Canvas.sizeDelta = new Vector2(_Canvas.sizeDelta.x, _Canvas.sizeDelta.y - shift);
            _Canvas.position += new Vector3(0, shift * 0.5f * _CanvasScaleX, 0);
        }
    }

    private float m_ShiftYBottom = 0.0f;

    /// <summary>
    /// Screen pixels per canvas unit.
    /// </summary>
    private float m_PixelsPerUnit;

    void Awake()
    {
        Instance = this;

        m_PixelsPerUnit = Screen.width / m_ReferenceResolution.x;

        // The camera decides how many world units a pixel spans.
        Camera camera = Camera.main;
        float worldPerPixel = camera.ScreenToWorldPoint(new Vector3(1, 0, 0)).x - camera.ScreenToWorldPoint(Vector3.zero).x;
        _CanvasScaleX = m_PixelsPerUnit * worldPerPixel;

        _Canvas.localScale = new Vector3(_CanvasScaleX, _CanvasScaleX, 1);
        _Canvas.sizeDelta = new Vector2(m_ReferenceResolution.x, Screen.height / m_PixelsPerUnit);
    }
}
