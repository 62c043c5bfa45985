/*
 * A MonoBehaviour that copies TimeManager's expired and running timer lists into public fields,
 * refreshing on Start and on every SignalTimeManagerChanged dispatch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeManager
{
    internal class TimerManazerView : MonoBehaviour
    {
        public List<TimerInfoVO> ExpiredItems;
        public List<TimerInfoVO> RunningItems;
        public List<TimerInfoVO> FirstTimeExpiredRequest;

        void Start()
        {
            TimeManager.Instance.SignalTimeManagerChanged.AddListener(RefreshView);
            RefreshView();
        }

        void OnDestroy()
        {
            // Unsubscribing here stops the signal from calling RefreshView on a destroyed object.
            TimeManager.Instance.SignalTimeManagerChanged.RemoveListener(RefreshView);
        }

        private void RefreshView()
        {
            ExpiredItems = TimeManager.Instance.GetExpiredIds();
            RunningItems = TimeManager.Instance.GetRunningIds();
            
        }
    }
}
