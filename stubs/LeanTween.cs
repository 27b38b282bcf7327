// Stand-in for the LeanTween plug-in: value tweens, linear from..to over their time after their delay,
// stepped by the engine's frames; the last call is given `to`; cancel drops a game object's tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal GameObject gameObject;
    internal Action<float> onUpdate;
    internal float from, to, time, delay, passed;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween() { Engine.Tick += Step; }

    public static LTDescr value(GameObject gameObject, Action<float> onUpdate, float from, float to, float time)
    {
        LTDescr tween = new LTDescr { gameObject = gameObject, onUpdate = onUpdate, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time) => value(gameObject, null, from, to, time);

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(tween => tween.gameObject == gameObject);

    static void Step()
    {
        foreach (LTDescr tween in tweens.ToList())
        {
            tween.passed += Time.deltaTime;
            if (!Engine.objects.Contains(tween.gameObject)) { tweens.Remove(tween); continue; }
            if (tween.passed < tween.delay) continue;
            // Always linear: this LTDescr has no setEase, unlike LeanTween's, which can change the
            // easing from its linear default.
            float k = tween.time > 0 ? Math.Min(1, (tween.passed - tween.delay) / tween.time) : 1;
            tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * k);
            if (k >= 1) tweens.Remove(tween);
        }
    }
}
