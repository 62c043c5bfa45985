using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a frame animation on its object's Image once and holds the last frame; each play turns
/// the object by a random jitter around its placed rotation.
/// </summary>
[RequireComponent(typeof(Image))]
public class SpriteSheet : MonoBehaviour
{
    [SerializeField]
    private Sprite[] m_Sprites;

    [SerializeField]
    private int m_Fps = 25;

    [SerializeField]
    private float m_RotOffsetRange = 0.0f;

    private Image m_Image;
    private float m_PlacedAngle;

    private int m_StartFrame;
    private float m_PlayTime;
    private bool m_Playing = false;

    void Awake()
    {
        m_Image = GetComponent<Image>();
        m_PlacedAngle = transform.localEulerAngles.z;
    }

    /// <summary>
    /// Takes the frames, their speed and the rotation jitter (a LevelScreen.CCircleConfigs' values).
    /// </summary>
    public void SetSettings(Sprite[] sprites, int fps, float rotOffsetRange)
    {
        m_Sprites = sprites;
        m_Fps = fps;
        m_RotOffsetRange = rotOffsetRange;
    }

    public void GotoAndPlay(int frame)
    {
        m_StartFrame = frame;
        m_PlayTime = 0.0f;
        m_Playing = true;

        transform.localEulerAngles = new Vector3(0, 0, m_PlacedAngle + Random.Range(-m_RotOffsetRange, m_RotOffsetRange));
        m_Image.sprite = m_Sprites[frame];
    }

    void Update()
    {
        if (!m_Playing)
            return;

        m_PlayTime += Time.deltaTime;
        int frame = m_StartFrame + Mathf.FloorToInt(m_PlayTime * m_Fps);
        if (frame >= m_Sprites.Length - 1)
        {
            frame = m_Sprites.Length - 1;
            m_Playing = false;
        }

        m_Image.sprite = m_Sprites[frame];
    }
}
