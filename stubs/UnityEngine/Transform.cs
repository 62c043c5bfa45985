// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world position, rotation
// and scale; a RectTransform's anchoredPosition is its pivot's offset from the anchor reference point
// in the parent's rect, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return m_Parent; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            bool was = m_GameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineHost.RemoveRoot(m_GameObject);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else EngineHost.AddRoot(m_GameObject);
            // Keeps world position and rotation but not world scale; Unity's SetParent with
            // worldPositionStays also changes localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            EngineHost.ActivationChanged(m_GameObject, was);
        }

        /// <summary>A name, or a path of names separated by '/', among the children.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (var part in n.Split('/'))
            {
                current = current.m_Children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public virtual Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_AnchoredPosition;
        [SerializeField] private float m_PositionZ;
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(ParentSize(), m_AnchorMax - m_AnchorMin);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 ParentSize()
        {
            var p = m_Parent as RectTransform;
            return p == null ? Vector2.zero : p.rect.size;
        }

        /// <summary>Anchor reference point in the parent's local space.</summary>
        Vector2 AnchorReference()
        {
            var p = m_Parent as RectTransform;
            if (p == null) return Vector2.zero;
            Rect r = p.rect;
            Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return new Vector2(r.x + r.width * anchor.x, r.y + r.height * anchor.y);
        }

        public override Vector3 localPosition
        {
            get { Vector2 p = AnchorReference() + m_AnchoredPosition; return new Vector3(p.x, p.y, m_PositionZ); }
            set { m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReference(); m_PositionZ = value.z; }
        }
    }
}
