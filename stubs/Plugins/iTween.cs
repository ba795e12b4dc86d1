// Stand-in for the iTween plug-in: ScaleTo and LookTo tweened over the engine's game time, Stop, Hash and EaseType.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

    bool scale, begun;
    float delay, time, elapsed;
    /// <summary>
    /// The default ease here is easeOutQuad; iTween's own default is easeOutExpo, which this enum
    /// lacks.
    /// </summary>
    EaseType ease = EaseType.easeOutQuad;
    Vector3 fromScale, toScale;
    float? x, y, z;
    Quaternion fromRotation, toRotation;
    Vector3 lookTarget;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float? Number(Hashtable args, string key) { return args.Contains(key) ? Convert.ToSingle(args[key]) : (float?)null; }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.scale = true;
        tween.x = Number(args, "x");
        tween.y = Number(args, "y");
        tween.z = Number(args, "z");
        tween.time = Number(args, "time") ?? 1f;
        tween.delay = Number(args, "delay") ?? 0f;
        // Only an EaseType value is accepted here; a name string, which iTween parses, makes this
        // cast throw.
        if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
    }

    public static void LookTo(GameObject target, Vector3 looktarget, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.lookTarget = looktarget;
        tween.time = time;
    }

    public static void Stop(GameObject target)
    {
        for (iTween tween = target.GetComponent<iTween>(); tween != null; tween = target.GetComponent<iTween>()) Destroy(tween);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            fromScale = transform.localScale;
            toScale = new Vector3(x ?? fromScale.x, y ?? fromScale.y, z ?? fromScale.z);
            fromRotation = transform.rotation;
            toRotation = Quaternion.LookRotation(lookTarget - transform.position);
        }
        float p = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        float e = ease == EaseType.linear ? p : ease == EaseType.easeInQuad ? p * p : ease == EaseType.easeOutQuad ? p * (2f - p) : p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
        if (scale) transform.localScale = fromScale + (toScale - fromScale) * e;
        else transform.rotation = Quaternion.Slerp(fromRotation, toRotation, e);
        if (p >= 1f) Destroy(this);
    }
}
