// Stand-in for the LeanTween library: scale, move, alpha and color tweens on a RectTransform,
// advanced each frame by a runner object kept across scene loads.
using System.Collections.Generic;

/// <summary>
/// Only three of LeanTween's many ease types are listed here.
/// </summary>
public enum LeanTweenType { linear, easeOutBack, easeInBack }

public class LTDescr
{
    internal UnityEngine.GameObject obj;
    internal float[] from, to;
    internal System.Func<float[]> get;
    internal System.Action<float[]> set;
    internal float time, delay, passed;
    internal bool estimated;
    internal LeanTweenType ease;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    // Real time, so the tween runs while timeScale is 0.
    public LTDescr setUseEstimatedTime(bool estimated) { this.estimated = estimated; return this; }

    // Moves the value on by one frame; true once it stands on the target.
    internal bool Advance()
    {
        float dt = estimated ? UnityEngine.Time.unscaledDeltaTime : UnityEngine.Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            return false;
        }
        if (from == null)
            from = get();
        passed += dt;
        float t = System.Math.Min(passed / time, 1), u = t - 1, s = 1.70158f, k = t;
        // Only these two curves are shaped; linear and any other value move in a straight line.
        if (ease == LeanTweenType.easeOutBack)
            k = u * u * ((s + 1) * u + s) + 1;
        else if (ease == LeanTweenType.easeInBack)
            k = t * t * ((s + 1) * t - s);
        float[] value = new float[to.Length];
        for (int i = 0; i < value.Length; i++)
            value[i] = t >= 1 ? to[i] : from[i] + (to[i] - from[i]) * k;
        set(value);
        return t >= 1;
    }
}

public class LeanTween : UnityEngine.MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    public void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (!tween.obj || tween.Advance())
                tweens.Remove(tween);
    }

    static LTDescr Add(UnityEngine.Component target, float[] to, float time, System.Func<float[]> get, System.Action<float[]> set)
    {
        if (!runner)
        {
            UnityEngine.GameObject kept = new UnityEngine.GameObject("LeanTween");
            DontDestroyOnLoad(kept);
            runner = kept.AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { obj = target.gameObject, to = to, time = time, get = get, set = set };
        runner.tweens.Add(tween);
        return tween;
    }

    public static LTDescr scale(UnityEngine.RectTransform rect, UnityEngine.Vector3 to, float time)
    {
        return Add(rect, new[] { to.x, to.y, to.z }, time, () => new[] { rect.localScale.x, rect.localScale.y, rect.localScale.z },
            v => rect.localScale = new UnityEngine.Vector3(v[0], v[1], v[2]));
    }

    public static LTDescr move(UnityEngine.RectTransform rect, UnityEngine.Vector3 to, float time)
    {
        return Add(rect, new[] { to.x, to.y }, time, () => new[] { rect.anchoredPosition.x, rect.anchoredPosition.y },
            v => rect.anchoredPosition = new UnityEngine.Vector2(v[0], v[1]));
    }

    public static LTDescr alpha(UnityEngine.RectTransform rect, float to, float time)
    {
        UnityEngine.UI.Graphic graphic = rect.GetComponent<UnityEngine.UI.Graphic>();
        return Add(rect, new[] { to }, time, () => new[] { graphic.color.a }, v => graphic.color.a = v[0]);
    }

    public static LTDescr color(UnityEngine.RectTransform rect, UnityEngine.Color to, float time)
    {
        UnityEngine.UI.Graphic graphic = rect.GetComponent<UnityEngine.UI.Graphic>();
        return Add(rect, new[] { to.r, to.g, to.b, to.a }, time, () => new[] { graphic.color.r, graphic.color.g, graphic.color.b, graphic.color.a },
            v => graphic.color = new UnityEngine.Color(v[0], v[1], v[2], v[3]));
    }

    public static bool isTweening(UnityEngine.GameObject obj)
    {
        return runner && runner.tweens.Exists(tween => tween.obj == obj);
    }
}
