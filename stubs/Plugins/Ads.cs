// Stand-in for the ad services (the mediation controller and Unity Ads): no network, loading and showing are
// written to the log and answered through the callbacks.
using System;
using UnityEngine;

namespace Cross.Android.Ad
{
    public class AdController : MonoBehaviour
    {
        [SerializeField]
        private string status;
        [SerializeField]
        private bool playOnEnable;
        private bool loaded;

        /// <summary>The ad setting this controller serves; null when none is set.</summary>
        public string Status { get { return string.IsNullOrEmpty(status) ? null : status; } set { status = value; } }

        protected virtual void OnEnable()
        {
            if (playOnEnable) Play();
        }

        public virtual void Play()
        {
            Play(true, true, null, null, null, null, null);
        }

        public virtual void Play(bool load, bool show, Action<bool> judgeResult, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
        {
            if (judgeResult != null) judgeResult(true);
            if (load) { Load(); if (loadResult != null) loadResult(true); }
            if (show) { Show(); if (showResult != null) showResult(true); if (closeResult != null) closeResult(true); }
            if (@finally != null) @finally(true);
        }

        public void Load()
        {
            loaded = true;
            Debug.Log("Ad load: " + name);
        }

        public void Show()
        {
            Debug.Log("Ad show: " + name + (loaded ? string.Empty : " (not loaded)"));
            loaded = false;
        }
    }

    public static class UnityAdsManager
    {
        public static void Show(Action<bool> callback)
        {
            Debug.Log("Unity Ads show");
            if (callback != null) callback(true);
        }
    }
}
