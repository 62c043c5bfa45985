// Stand-in for DOTween (DG.Tweening): the hidden object whose Update plays every tween on game
// time. It is made with the first tween, kept across scenes, and made again if destroyed.

using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner m_Instance;

        private List<Tween> m_Tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                m_Instance = go.AddComponent<TweenRunner>();
            }
            m_Instance.m_Tweens.Add(tween);
        }

        void Update()
        {
            // Tweens started by a completion callback wait for the next frame.
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (tween.Update(Time.deltaTime))
                    m_Tweens.Remove(tween);
            }
        }
    }
}
