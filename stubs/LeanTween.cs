// Stand-in for the LeanTween plug-in: tweens on scale, local height and renderer colour that run frame by
// frame on the engine stand-in. `punch` swings by the given amount and ends back at the start value.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, punch, easeOutElastic, easeOutBack, easeInQuad }

public class LTDescr
{
    internal GameObject target;
    internal float[] from, to;
    internal System.Action<float[]> apply;
    internal float time, passed;
    LeanTweenType ease;
    System.Action done;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setOnComplete(System.Action onComplete) { done = onComplete; return this; }

    internal bool Step(float dt)
    {
        passed += dt;
        float k = time > 0f ? System.Math.Min(1f, passed / time) : 1f;
        var v = new float[from.Length];
        for (int i = 0; i < v.Length; i++)
            v[i] = ease == LeanTweenType.punch
                ? from[i] + to[i] * System.MathF.Sin(k * 3f * System.MathF.PI) * (1f - k)
                : from[i] + (to[i] - from[i]) * Eased(k);
        apply(v);
        if (k < 1f) return false;
        done?.Invoke();
        return true;
    }

    float Eased(float k)
    {
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return k * k;
            case LeanTweenType.easeOutBack: return 1f + 2.70158f * (k - 1f) * (k - 1f) * (k - 1f) + 1.70158f * (k - 1f) * (k - 1f);
            case LeanTweenType.easeOutElastic: return k >= 1f ? 1f : 1f + System.MathF.Pow(2f, -10f * k) * System.MathF.Sin((10f * k - 0.75f) * 2.0944f);
            default: return k;
        }
    }
}

public static class LeanTween
{
    class Runner : MonoBehaviour
    {
        internal readonly List<LTDescr> tweens = new List<LTDescr>();
        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (t.target == null || t.Step(Time.deltaTime)) tweens.Remove(t);
        }
    }

    static Runner runner;

    static List<LTDescr> Tweens
    {
        get
        {
            if (runner == null)
            {
                var g = new GameObject("~LeanTween");
                Object.DontDestroyOnLoad(g);
                runner = g.AddComponent<Runner>();
            }
            return runner.tweens;
        }
    }

    static LTDescr Add(GameObject g, float[] from, float[] to, float time, System.Action<float[]> apply)
    {
        var d = new LTDescr { target = g, from = from, to = to, time = time, apply = apply };
        Tweens.Add(d);
        return d;
    }

    static float[] Of(Vector3 v) => new[] { v.x, v.y, v.z };

    /// <summary>
    /// The count is ignored here and the only effect is creating the runner object, unlike
    /// LeanTween, whose init sizes its tween pool to that count.
    /// </summary>
    public static void init(int maxSimultaneousTweens) => _ = Tweens;

    public static LTDescr scale(GameObject g, Vector3 to, float time) =>
        Add(g, Of(g.transform.localScale), Of(to), time, v => g.transform.localScale = new Vector3(v[0], v[1], v[2]));

    public static LTDescr scaleY(GameObject g, float to, float time) =>
        Add(g, new[] { g.transform.localScale.y }, new[] { to }, time, v => { var s = g.transform.localScale; s.y = v[0]; g.transform.localScale = s; });

    public static LTDescr moveLocalY(GameObject g, float to, float time) =>
        Add(g, new[] { g.transform.localPosition.y }, new[] { to }, time, v => { var p = g.transform.localPosition; p.y = v[0]; g.transform.localPosition = p; });

    // Tweens the colour of the object's Renderer material.
    public static LTDescr color(GameObject g, Color to, float time)
    {
        var m = g.GetComponent<Renderer>().material;
        var c = m.color;
        return Add(g, new[] { c.r, c.g, c.b, c.a }, new[] { to.r, to.g, to.b, to.a }, time, v => m.color = new Color(v[0], v[1], v[2], v[3]));
    }

    public static bool isTweening(GameObject g) => Tweens.Exists(t => t.target == g);
    public static void cancel(GameObject g) => Tweens.RemoveAll(t => t.target == g);
}
