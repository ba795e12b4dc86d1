// Stand-in for the Unity engine's built-in components and assets: camera, physics bodies and colliders, particles,
// renderers, textures, the animator, audio, the Android bridge and the WWW request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public float radius;
        public bool sphere;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; }
                return null;
            }
        }
        internal virtual Bounds WorldBounds() { return new Bounds { center = transform.position }; }

        internal static bool Overlap(Bounds a, Bounds b)
        {
            if (a.sphere && b.sphere) return Vector3.Distance(a.center, b.center) < a.radius + b.radius;
            if (a.sphere || b.sphere)
            {
                Bounds s = a.sphere ? a : b, box = a.sphere ? b : a;
                Vector3 d = s.center - box.center;
                var closest = new Vector3(Mathf.Clamp(d.x, -box.extents.x, box.extents.x), Mathf.Clamp(d.y, -box.extents.y, box.extents.y), Mathf.Clamp(d.z, -box.extents.z, box.extents.z));
                return Vector3.Distance(d, closest) < s.radius;
            }
            return Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x
                && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y
                && Math.Abs(a.center.z - b.center.z) < a.extents.z + b.extents.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Rotation is handled by widening the box to the axis-aligned box that encloses it, so a
        /// turned box can overlap others here where Unity, which tests the oriented box, finds no
        /// contact.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            Quaternion r = transform.rotation;
            Vector3 h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
            return new Bounds
            {
                center = transform.TransformPoint(center),
                extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z)),
            };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            return new Bounds { sphere = true, center = transform.TransformPoint(center), radius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) };
        }
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        /// <summary>
        /// Emit does nothing in this stub; Unity's ParticleSystem.Emit spawns count particles at
        /// once.
        /// </summary>
        public void Emit(int count) { }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>
        /// Apply does nothing here, as no pixels are held; in Unity it uploads the texture's pixel
        /// changes to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>Reads the PNG's size; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data passes this check, so JPG bytes give false here, though Unity's
            // LoadImage also reads JPG.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = Png.Size(data, 16);
            height = Png.Size(data, 20);
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Play sets the state; a played state ends after StateLength seconds and returns to the default one.</summary>
    public class Animator : Behaviour
    {
        public const float StateLength = 0.5f;
        public string defaultState = "Base Layer.Idle";
        string state;
        float playedAt;
        public void Play(string stateName) { state = stateName; playedAt = Time.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            if (state != null && Time.time - playedAt >= StateLength) state = null;
            return new AnimatorStateInfo { state = state ?? defaultState };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Stop; in Unity it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Plain: no Java runs here, calls answer their type's default and object results are plain objects.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
        public void Call(string method, params object[] args) { }
        public T Call<T>(string method, params object[] args) { return Answer<T>(); }
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) { return Answer<T>(); }
        public T GetStatic<T>(string field) { return Answer<T>(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    /// <summary>Sends the POST and has the answer before the constructor returns.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
                HttpResponseMessage response = client.Send(request);
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public string url { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public void Dispose() { }
    }
}
