// Stand-in for the LeanTween tween library: move, moveY and scale really move and scale over
// scaled game time, and call their callback when they end; a cancelled tween calls nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal bool isScale, onlyY;
    internal float duration, passed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject target, Vector3 to, float time)
    {
        return add(new LTDescr { target = target, from = target.transform.position, to = to, duration = time });
    }

    public static LTDescr moveY(GameObject target, float y, float time)
    {
        return add(new LTDescr { target = target, from = target.transform.position, to = new Vector3(0, y), onlyY = true, duration = time });
    }

    public static LTDescr scale(GameObject target, Vector3 to, float time)
    {
        return add(new LTDescr { target = target, from = target.transform.localScale, to = to, isScale = true, duration = time });
    }

    public static void cancel(GameObject target)
    {
        tweens.RemoveAll(t => t.target == target);
    }

    public static void cancelAll()
    {
        tweens.Clear();
    }

    static LTDescr add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    // Called by the engine once a frame; a destroyed object's tweens end.
    internal static void step(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToList())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.target == null) { tweens.Remove(tween); continue; }
            tween.passed += deltaTime;
            Vector3 value = tween.passed >= tween.duration ? tween.to : Vector3.Lerp(tween.from, tween.to, tween.passed / tween.duration);
            Transform transform = tween.target.transform;
            if (tween.isScale) transform.localScale = value;
            else if (tween.onlyY) transform.position = new Vector3(transform.position.x, value.y, transform.position.z);
            else transform.position = value;
            if (tween.passed < tween.duration) continue;
            tweens.Remove(tween);
            if (tween.onComplete != null) Engine.guard(tween.onComplete);
        }
    }
}
