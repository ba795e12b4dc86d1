// Stand-in for Unity's UI, Events and SocialPlatforms namespaces: the graphics and controls the scripts set, UnityEvent,
// and the social platform interface with a local default that never signs in.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Texture mainTexture { get { return texture; } }
        public void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// A plain field: setting it fires no value-changed event and ignores toggle groups, unlike
        /// Unity's Toggle.isOn.
        /// </summary>
        public bool isOn;
    }

    public class InputField : Behaviour
    {
        /// <summary>
        /// A plain field, so setting it raises no onValueChanged event as Unity's InputField.text
        /// does.
        /// </summary>
        public string text = string.Empty;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) { callback(false); }
            public bool authenticated { get { return false; } }
        }

        class LocalPlatform : ISocialPlatform
        {
            readonly LocalUser user = new LocalUser();
            public ILocalUser localUser { get { return user; } }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
        }

        static ISocialPlatform active = new LocalPlatform();
        public static ISocialPlatform Active { get { return active; } set { active = value ?? new LocalPlatform(); } }
        public static ILocalUser localUser { get { return active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { active.ReportScore(score, board, callback); }
    }
}
