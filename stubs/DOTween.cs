// Stand-in for the DG.Tweening (DOTween) tween library: the tweens the game calls, stepped each frame by a hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub, whereas real DOTween offers many more.
    /// </summary>
    public enum Ease { Linear, OutQuad, InCubic }

    public class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal TweenCallback onUpdate, onComplete;
        internal object target;
        internal Action<float> apply;

        /// <summary>One frame; true when finished or its target is destroyed.</summary>
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            elapsed += dt;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            apply(curve != null ? curve.Evaluate(t) : Eval(ease, t));
            onUpdate?.Invoke();
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }

        static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InCubic: return t * t * t;
                default: return t;
            }
        }

        internal static float L(float a, float b, float e) { return a + (b - a) * e; }
        internal static Vector3 L(Vector3 a, Vector3 b, float e) { return new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e)); }

        internal static Tweener Run(object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            DOTweenRunner.Add(t);
            return t;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var s = target.position;
            return Tween.Run(target, duration, e => target.position = Tween.L(s, endValue, e));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var s = target.localPosition;
            return Tween.Run(target, duration, e => target.localPosition = Tween.L(s, endValue, e));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float s = target.localPosition.y;
            return Tween.Run(target, duration, e =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, Tween.L(s, endValue, e), p.z);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var s = target.eulerAngles;
            // Euler angles are lerped component by component, so going from 350 to 10 turns back
            // through 180, whereas real DOTween's default rotate mode takes the shortest way.
            return Tween.Run(target, duration, e => target.eulerAngles = Tween.L(s, endValue, e));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            var s = target.color;
            return Tween.Run(target, duration, e => target.color = new Color(Tween.L(s.r, endValue.r, e),
                Tween.L(s.g, endValue.g, e), Tween.L(s.b, endValue.b, e), Tween.L(s.a, endValue.a, e)));
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int s = getter();
            return Tween.Run(null, duration, e => setter((int)Math.Round(Tween.L(s, endValue, e))));
        }
    }

    /// <summary>Hidden object that steps the running tweens; made again after the old one was destroyed.</summary>
    internal class DOTweenRunner : MonoBehaviour
    {
        static GameObject runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenRunner>();
            }
            tweens.Add(t);
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (t.Step(Time.deltaTime)) tweens.Remove(t);
        }
    }
}
