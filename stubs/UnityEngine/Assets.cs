// Stand-in for Unity's assets and rendering-side components: audio (a played sound prints one line,
// as the device's speaker), Shader, Material (keeps the values set on it), Texture2D, Sprite,
// SpriteRenderer, ParticleSystem, AnimationCurve, yield instructions, and the immediate-mode GUI
// (Box and Button; EngineHost supplies the presses).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The length, channels, frequency and stream arguments are ignored, so the clip holds
            // only its name, while Unity's clip keeps its sample length, channels and frequency.
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && isActiveAndEnabled && AudioListener.volume > 0f)
                Console.WriteLine("[sound] " + clip.name);
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) ? (float)v : 0f; }
        public Color GetColor(string name) { object v; return m_Values.TryGetValue(name, out v) ? (Color)v : Color.clear; }
        public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? (Texture)v : null; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored and the sprite takes only the texture's name, while
            // Unity's sprite keeps both.
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public sealed class SpriteRenderer : Renderer { }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] bool m_EmissionEnabled = true;

        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            // Emitted particles only add to the count and never expire here, unlike Unity, where
            // each particle dies after its lifetime.
            if (m_GameObject.activeInHierarchy) particleCount += count;
        }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    /// <summary>Hermite segments between keys, clamped outside the first and last key.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                     + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    public enum TextAlignment { Left, Center, Right }

    public class GUIContent
    {
        public string text;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    /// <summary>Drawn items are listed for the player's "show"; Button returns true once for the label
    /// the player pressed.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text) { EngineHost.GuiDrawn.Add("[box] " + text); }

        public static bool Button(Rect position, string text)
        {
            EngineHost.GuiDrawn.Add("[button] " + text);
            if (EngineHost.GuiPress != text) return false;
            EngineHost.GuiPress = null;
            return true;
        }

        public static bool Button(Rect position, GUIContent content) { return Button(position, content.text); }
    }
}
