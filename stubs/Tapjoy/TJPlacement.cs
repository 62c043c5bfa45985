// Stands in for Tapjoy's TJPlacement (one placement's content: request, show, dismiss, reward) and
// TJActionRequest (the request a reward arrives with).
using System;
using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// Each object has its own events, so each engine hears only its own placement. A request
    /// completes on the next frame; shown content uses up the request and is dismissed after
    /// AdsSdkClock.AdOpenSeconds, or when skipped. With no dashboard to say which placements reward, all content
    /// watched to the end grants its reward just before the dismiss.
    /// </summary>
    public class TJPlacement
    {
        private const string RewardItemId = "Reward";
        private const int RewardQuantity = 1;

        public event Action<TJPlacement> OnContentReady = delegate { };
        public event Action<TJPlacement> OnContentShow = delegate { };
        public event Action<TJPlacement> OnContentDismiss = delegate { };

        /// <summary>
        /// Placement, request, item id, quantity.
        /// </summary>
        public event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest = delegate { };

        private readonly string m_Name;
        private bool m_ContentReady;

        public TJPlacement(string name)
        {
            m_Name = name;
        }

        public string GetName()
        {
            return m_Name;
        }

        public void RequestContent()
        {
            AdsSdkClock.Schedule(0f, () =>
            {
                m_ContentReady = true;
                Debug.Log("Tapjoy stand-in: placement " + m_Name + " content ready");
                OnContentReady(this);
            });
        }

        public bool IsContentReady()
        {
            return m_ContentReady;
        }

        public void ShowContent()
        {
            if (!m_ContentReady)
            {
                Debug.Log("Tapjoy stand-in: placement " + m_Name + " has no content, nothing shown");
                return;
            }
            m_ContentReady = false;
            Debug.Log("Tapjoy stand-in: placement " + m_Name + " content shown");
            OnContentShow(this);
            AdsSdkClock.OpenAd("Tapjoy placement " + m_Name, watched =>
            {
                if (watched)
                {
                    Debug.Log("Tapjoy stand-in: placement " + m_Name + " rewarded " + RewardQuantity + " " + RewardItemId);
                    OnRewardRequest(this, new TJActionRequest(), RewardItemId, RewardQuantity);
                }
                Debug.Log("Tapjoy stand-in: placement " + m_Name + " content dismissed");
                OnContentDismiss(this);
            });
        }
    }

    /// <summary>
    /// Comes with a reward; the game acknowledges nothing, so it carries no members.
    /// </summary>
    public class TJActionRequest
    {
    }
}
