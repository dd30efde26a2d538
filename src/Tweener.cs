/*
 * Animates one object's scale, position and rotation toward target values, each on its own timer.
 * The static entry points all pass through Begin, which finds or adds the component on the object
 * and stores the tween in the slot for its kind. Each frame, Update advances every filled slot and
 * applies the eased value; when a tween reaches its end, Update empties the slot and runs the
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Tweens a game object's local scale, world position or local rotation. A new tween of a kind replaces
/// the running one of that kind.
/// </summary>
public class Tweener : MonoBehaviour
{
    public enum TweenerEaseType
    {
        EaseInOutQuad,
        EaseOutSine,
        EaseInBack,
    }

    private enum TweenKind
    {
        Scale,
        Move,
        Rotate,
    }

    private class Tween
    {
        public Vector3 from;
        public Vector3 to;
        public float duration;
        public float delay;
        public float time;
        public TweenerEaseType easeType;
        public Action onComplete;
    }

    /// <summary>
    /// Indexed by (int)TweenKind, so its length must equal the number of kinds; Update casts each
    /// index back to a kind.
    /// </summary>
    private Tween[] m_Tweens = new Tween[3];

    public static void ScaleTo(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0, TweenerEaseType easeType = TweenerEaseType.EaseInOutQuad, Action onComplete = null)
    {
        Begin(go, TweenKind.Scale, from, to, duration, delay, easeType, onComplete);
    }

    public static void MoveTo(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0, TweenerEaseType easeType = TweenerEaseType.EaseInOutQuad, Action onComplete = null)
    {
        Begin(go, TweenKind.Move, from, to, duration, delay, easeType, onComplete);
    }

    public static void RotateTo(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0, TweenerEaseType easeType = TweenerEaseType.EaseInOutQuad, Action onComplete = null)
    {
        Begin(go, TweenKind.Rotate, from, to, duration, delay, easeType, onComplete);
    }

    private static void Begin(GameObject go, TweenKind kind, Vector3 from, Vector3 to, float duration, float delay, TweenerEaseType easeType, Action onComplete)
    {
        Tweener tweener = go.GetComponent<Tweener>();
        if (tweener == null)
        {
            tweener = go.AddComponent<Tweener>();
        }
        // Needed because Update disables the component once all slots are empty, and a disabled
        // component would never run the new tween.
        tweener.enabled = true;
        tweener.m_Tweens[(int)kind] = new Tween { from = from, to = to, duration = duration, delay = delay, easeType = easeType, onComplete = onComplete };
    }

    void Update()
    {
        // Rests once nothing runs, until the next tween wakes it.
        if (Array.TrueForAll(m_Tweens, tween => tween == null))
        {
            enabled = false;
            return;
        }
        for (int kind = 0; kind < m_Tweens.Length; kind++)
        {
            Tween tween = m_Tweens[kind];
            if (tween == null)
            {
                continue;
            }
            tween.time += Time.deltaTime;
            if (tween.time < tween.delay)
            {
                continue;
            }
            // Time includes the delay: with delay 0.5 and duration 1, time 0.75 gives progress
            // 0.25. A duration of zero or less jumps straight to the end, and Math.Min caps an
            // overshooting frame at 1.
            float progress = tween.duration <= 0 ? 1 : Math.Min(1, (tween.time - tween.delay) / tween.duration);
            Vector3 value = tween.from + (tween.to - tween.from) * Ease(tween.easeType, progress);
            if ((TweenKind)kind == TweenKind.Scale)
            {
                transform.localScale = value;
            }
            else if ((TweenKind)kind == TweenKind.Move)
            {
                transform.position = value;
            }
            else
            {
                transform.localEulerAngles = value;
            }
            if (progress >= 1)
            {
                // Cleared before the callback runs, so a callback that starts another tween of
                // this kind keeps that new tween.
                m_Tweens[kind] = null;
                if (tween.onComplete != null)
                {
                    tween.onComplete();
                }
            }
        }
    }

    private static float Ease(TweenerEaseType easeType, float p)
    {
        switch (easeType)
        {
            case TweenerEaseType.EaseOutSine:
                return (float)Math.Sin(p * Math.PI / 2);
            case TweenerEaseType.EaseInBack:
                // Dips below zero first, so the value briefly moves away from the target: at p =
                // 0.5 it is about 0.3377 - 0.4254 = -0.0877, and at p = 1 it is exactly 1.
                return 2.70158f * p * p * p - 1.70158f * p * p;
            default:
                // Also serves EaseInOutQuad: quadratic in up to p = 0.5, then mirrored, e.g. p =
                // 0.75 gives 1 - 0.5*0.5/2 = 0.875.
                return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
        }
    }
}
