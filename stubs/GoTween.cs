// Stand-in for the tween library (Go, GoTween, GoTweenConfig): the members the game calls. The engine stand-in
// advances every tween once a frame through Go.Tick with the scaled frame time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Fewer ease types than GoKit's own enum, which also has QuadIn, QuadOut, ElasticOut and more; a
/// tween asking for one of those does not compile against this stub.
/// </summary>
public enum GoEaseType
{
    Linear, BackIn, BackOut, BackInOut, CubicIn, CubicInOut, CircIn, CircOut, ExpoInOut, SineInOut, BounceOut, Punch
}

public enum GoShakeType
{
    Position, Scale, Eulers
}

public enum GoLoopType
{
    RestartFromBeginning, PingPong
}

// One animated value of the target, held as floats (1 for float, 2 for Vector2, 3 for Vector3, 4 for Color).
internal class GoProp
{
    public Func<object, float[]> get;
    public Action<object, float[]> set;
    public float[] value;
    public bool relative;
    public bool angles;     // localRotation: turn the short way to the end angles
    public int shakeFrames; // > 0: shake by value around the start every that many frames
}

public class GoTweenConfig
{
    internal readonly List<GoProp> props = new List<GoProp>();
    internal float delay;
    internal GoEaseType easeType;
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal Action<AbstractGoTween> complete;

    static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    static Vector3 V3(float[] a) { return new Vector3(a[0], a[1], a[2]); }
    static Transform T(object o) { return (Transform)o; }

    GoTweenConfig Add(Func<object, float[]> get, Action<object, float[]> set, float[] value, bool relative, bool angles = false)
    {
        props.Add(new GoProp { get = get, set = set, value = value, relative = relative, angles = angles });
        return this;
    }

    public GoTweenConfig scale(float endValue, bool isRelative = false)
    {
        return scale(new Vector3(endValue, endValue, endValue), isRelative);
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        return Add(o => F(T(o).localScale), (o, a) => T(o).localScale = V3(a), F(endValue), isRelative);
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        return Add(o => F(T(o).localPosition), (o, a) => T(o).localPosition = V3(a), F(endValue), isRelative);
    }

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        return Add(o => F(T(o).position), (o, a) => T(o).position = V3(a), F(endValue), isRelative);
    }

    public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
    {
        return Add(o => F(T(o).localEulerAngles), (o, a) => T(o).localEulerAngles = V3(a), F(endValue), isRelative);
    }

    public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
    {
        return Add(o => F(T(o).localEulerAngles), (o, a) => T(o).localRotation = Quaternion.Euler(a[0], a[1], a[2]),
            F(endValue), isRelative, !isRelative);
    }

    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1)
    {
        if (shakeType == GoShakeType.Scale)
            scale(shakeMagnitude);
        else if (shakeType == GoShakeType.Eulers)
            localEulerAngles(shakeMagnitude);
        else
            localPosition(shakeMagnitude);
        props[props.Count - 1].shakeFrames = Math.Max(1, frameMod);
        return this;
    }

    // colorProp / vector2Prop / floatProp: a public property or field of that name on the target.
    GoTweenConfig Member(string name, float[] value, bool relative, Func<object, float[]> toFloats, Func<float[], object> fromFloats)
    {
        return Add(o =>
        {
            FieldInfo f;
            PropertyInfo p = Find(o, name, out f);
            return toFloats(p != null ? p.GetValue(o) : f.GetValue(o));
        }, (o, a) =>
        {
            FieldInfo f;
            PropertyInfo p = Find(o, name, out f);
            if (p != null)
                p.SetValue(o, fromFloats(a));
            else
                f.SetValue(o, fromFloats(a));
        }, value, relative);
    }

    static PropertyInfo Find(object o, string name, out FieldInfo field)
    {
        PropertyInfo p = o.GetType().GetProperty(name);
        field = p == null ? o.GetType().GetField(name) : null;
        if (p == null && field == null)
            throw new MissingMemberException(o.GetType().Name, name);
        return p;
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
    {
        return Member(propertyName, new[] { endValue.r, endValue.g, endValue.b, endValue.a }, isRelative,
            v =>
            {
                Color c = (Color)v;
                return new[] { c.r, c.g, c.b, c.a };
            }, a => new Color(a[0], a[1], a[2], a[3]));
    }

    public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false)
    {
        return Member(propertyName, new[] { endValue.x, endValue.y }, isRelative,
            v =>
            {
                Vector2 c = (Vector2)v;
                return new[] { c.x, c.y };
            }, a => new Vector2(a[0], a[1]));
    }

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        return Member(propertyName, new[] { endValue }, isRelative, v => new[] { (float)v }, a => a[0]);
    }

    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    // iterations < 0 loops forever.
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        complete = onComplete;
        return this;
    }
}

public abstract class AbstractGoTween
{
    internal object target;
    internal bool paused;
    internal bool dead;

    public void play()
    {
        paused = false;
    }

    public void pause()
    {
        paused = true;
    }

    public void destroy()
    {
        dead = true;
        Go.Remove(this);
    }
}

public class GoTween : AbstractGoTween
{
    /// <summary>
    /// A fixed seed makes every shake offset repeat from one run to the next in this stub, unlike
    /// GoKit, which takes its shake offsets from UnityEngine.Random.
    /// </summary>
    static readonly System.Random shakeRandom = new System.Random(1);

    readonly float duration;
    readonly GoTweenConfig config;
    float delayLeft, elapsed;
    int iteration, frame;
    bool started, reversed;
    float[][] from, to;

    public GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
        delayLeft = config.delay;
    }

    internal Action<AbstractGoTween> Complete { get { return config.complete; } }

    // Moves the tween on by dt seconds; true once it has finished.
    internal bool Advance(float dt)
    {
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f)
                return false;
            dt = -delayLeft;
            delayLeft = 0f;
        }
        if (!started)
            Begin();
        elapsed += dt;
        frame++;
        while (elapsed >= duration)
        {
            iteration++;
            if (config.iterations >= 0 && iteration >= config.iterations || duration <= 0f)
            {
                Apply(1f, true);
                return true;
            }
            elapsed -= duration;
            if (config.loopType == GoLoopType.PingPong)
                reversed = !reversed;
        }
        Apply(elapsed / duration, false);
        return false;
    }

    // Start values are read when the tween starts running, after its delay.
    void Begin()
    {
        started = true;
        var props = config.props;
        from = new float[props.Count][];
        to = new float[props.Count][];
        for (int i = 0; i < props.Count; i++)
        {
            GoProp p = props[i];
            from[i] = p.get(target);
            to[i] = new float[from[i].Length];
            for (int k = 0; k < to[i].Length; k++)
            {
                to[i][k] = p.relative ? from[i][k] + p.value[k] : p.value[k];
                if (p.angles)
                    from[i][k] = to[i][k] + (((from[i][k] - to[i][k]) % 360f + 540f) % 360f - 180f);
            }
        }
    }

    void Apply(float t, bool end)
    {
        float e = Ease(config.easeType, reversed ? 1f - t : t);
        for (int i = 0; i < config.props.Count; i++)
        {
            GoProp p = config.props[i];
            float[] v = new float[from[i].Length];
            for (int k = 0; k < v.Length; k++)
            {
                if (p.shakeFrames > 0)
                    v[k] = end ? from[i][k] : from[i][k] + p.value[k] * (1f - t) * (float)(shakeRandom.NextDouble() * 2.0 - 1.0);
                else
                    v[k] = e == 1f ? to[i][k] : e == 0f ? from[i][k] : from[i][k] + (to[i][k] - from[i][k]) * e;
            }
            if (p.shakeFrames == 0 || end || frame % p.shakeFrames == 0)
                p.set(target, v);
        }
    }

    // Standard Penner easing on t in [0, 1]; Punch swings toward the end value and returns to 0.
    static float Ease(GoEaseType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f, k = 7.5625f;
        if (type == GoEaseType.Punch)
            return t <= 0f || t >= 1f ? 0f : (float)Math.Sin(t * Math.PI * 3.0) * (1f - t);
        if (t <= 0f || t >= 1f)
            return t <= 0f ? 0f : 1f;
        float u = t - 1f, d = 2f * t, v = d - 2f;
        switch (type)
        {
            case GoEaseType.BackIn: return t * t * ((s + 1f) * t - s);
            case GoEaseType.BackOut: return u * u * ((s + 1f) * u + s) + 1f;
            case GoEaseType.BackInOut: return d < 1f ? 0.5f * d * d * ((s2 + 1f) * d - s2) : 0.5f * (v * v * ((s2 + 1f) * v + s2) + 2f);
            case GoEaseType.CubicIn: return t * t * t;
            case GoEaseType.CubicInOut: return d < 1f ? 0.5f * d * d * d : 0.5f * (v * v * v + 2f);
            case GoEaseType.CircIn: return 1f - (float)Math.Sqrt(1f - t * t);
            case GoEaseType.CircOut: return (float)Math.Sqrt(1f - u * u);
            case GoEaseType.ExpoInOut: return d < 1f ? 0.5f * (float)Math.Pow(2.0, 10.0 * (d - 1f)) : 1f - 0.5f * (float)Math.Pow(2.0, -10.0 * (d - 1f));
            case GoEaseType.SineInOut: return 0.5f * (1f - (float)Math.Cos(Math.PI * t));
            case GoEaseType.BounceOut:
                if (t < 1f / 2.75f)
                    return k * t * t;
                if (t < 2f / 2.75f)
                    return k * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f)
                    return k * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return k * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default: return t;
        }
    }
}

public static class Go
{
    static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    public static void addTween(AbstractGoTween tween)
    {
        if (!tween.dead && !tweens.Contains(tween))
            tweens.Add(tween);
    }

    // Removes the target's tweens without calling their onComplete.
    public static void killAllTweensWithTarget(object target)
    {
        foreach (AbstractGoTween tween in tweens)
        {
            if (ReferenceEquals(tween.target, target))
                tween.dead = true;
        }
        tweens.RemoveAll(t => t.dead);
    }

    internal static void Remove(AbstractGoTween tween)
    {
        tweens.Remove(tween);
    }

    // Called by the engine once a frame, after Update, with the scaled frame time. Newest first, as the library
    // does: of two tweens on one value, the older one's value is written last and stands.
    internal static void Tick(float deltaTime)
    {
        AbstractGoTween[] running = tweens.ToArray();
        for (int i = running.Length - 1; i >= 0; i--)
        {
            AbstractGoTween tween = running[i];
            if (tween.dead)
                continue;
            if (tween.target is UnityEngine.Object && (UnityEngine.Object)tween.target == null)
            {
                tween.dead = true;
                tweens.Remove(tween);
                continue;
            }
            var goTween = tween as GoTween;
            if (tween.paused || goTween == null || !goTween.Advance(deltaTime))
                continue;
            tween.dead = true;
            tweens.Remove(tween);
            try
            {
                if (goTween.Complete != null)
                    goTween.Complete(tween);
            }
            catch (Exception e)
            {
                // As the engine does with a script's exception, it is logged and the frame goes on.
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
