// Stand-in for the DOTween tweening library (DG.Tweening): tweens of a transform's position,
// rotation and scale, of a material's colour and along a path, advanced each frame by a hidden
// runner behaviour, with their callbacks, easing and loops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutFlash }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal int loopsDone;
        internal LoopType loopType;
        internal bool started, paused, killed;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal abstract void Apply(float t);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                // Ease.OutFlash falls to this default out-quad curve in this stub, unlike DOTween,
                // which gives Flash eases their own flashing curve.
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        /// <summary>Advances the tween; returns false once it has completed.</summary>
        internal bool Step(float dt)
        {
            if (killed) return false;
            if (paused) return true;
            if (!started) { started = true; onStart?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            // LoopType.Incremental plays like Restart here, each loop again from the same start
            // value, whereas DOTween adds the whole change to the start at every loop.
            bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            Apply(Evaluate(ease, backwards ? 1f - t : t));
            onUpdate?.Invoke();
            if (t < 1f) return true;
            loopsDone++;
            if (loops < 0 || loopsDone < loops) { elapsed = 0f; return true; }
            killed = true;
            onComplete?.Invoke();
            return false;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action<float> apply;
        internal Tweener(object target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            DOTween.Add(this);
        }
        internal override void Apply(float t) { apply(t); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (runner == null)
            {
                runner = new GameObject("[DOTween]", typeof(DOTweenComponent));
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                bool alive;
                try { alive = t.Step(dt); }
                catch (Exception ex) { Debug.LogException(ex); alive = false; }
                if (!alive) tweens.Remove(t);
            }
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            return tweens.Any(t => !t.killed && Equals(t.target, targetOrId) && (!alsoCheckIfIsPlaying || !t.paused));
        }

        internal static int Pause(object target)
        {
            int n = 0;
            foreach (Tween t in tweens.Where(t => Equals(t.target, target))) { t.paused = true; n++; }
            return n;
        }
    }

    /// <summary>The hidden behaviour that advances every tween once a frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, Func<Vector3> from, Vector3 to, float duration, Action<Vector3> set)
        {
            Vector3? start = null;
            return new Tweener(target, duration, t =>
            {
                if (start == null) start = from();
                set(Vector3.LerpUnclamped(start.Value, to, t));
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, while DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, endValue, duration, v => target.position = v);
        }
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float? start = null;
            return new Tweener(target, duration, t => { if (start == null) start = target.position.x; Vector3 p = target.position; p.x = Mathf.LerpUnclamped(start.Value, endValue, t); target.position = p; });
        }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float? start = null;
            return new Tweener(target, duration, t => { if (start == null) start = target.position.y; Vector3 p = target.position; p.y = Mathf.LerpUnclamped(start.Value, endValue, t); target.position = p; });
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, endValue, duration, v => target.localPosition = v);
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float? start = null;
            return new Tweener(target, duration, t => { if (start == null) start = target.localPosition.x; Vector3 p = target.localPosition; p.x = Mathf.LerpUnclamped(start.Value, endValue, t); target.localPosition = p; });
        }
        /// <summary>
        /// mode is ignored here and the rotation always slerps the short way, while DOTween's
        /// FastBeyond360 and axis-add modes can turn past 360 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion? start = null;
            Quaternion end = Quaternion.Euler(endValue);
            return new Tweener(target, duration, t =>
            {
                if (start == null) start = target.rotation;
                target.rotation = Quaternion.SlerpUnclamped(start.Value, end, t);
            });
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, endValue, duration, v => target.localScale = v);
        }
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float? start = null;
            return new Tweener(target, duration, t => { if (start == null) start = target.localScale.x; Vector3 s = target.localScale; s.x = Mathf.LerpUnclamped(start.Value, endValue, t); target.localScale = s; });
        }
        /// <summary>
        /// pathType, pathMode, resolution and gizmoColor are ignored here, so CatmullRom still
        /// moves along straight segments, unlike DOTween, which curves through the points.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = null;
            float[] lengths = null;
            return new Tweener(target, duration, t =>
            {
                if (points == null)
                {
                    points = new[] { target.position }.Concat(path).ToArray();
                    lengths = new float[points.Length];
                    for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                }
                float d = lengths[lengths.Length - 1] * t;
                int k = 1;
                while (k < points.Length - 1 && lengths[k] < d) k++;
                float seg = lengths[k] - lengths[k - 1];
                target.position = Vector3.LerpUnclamped(points[k - 1], points[k], seg <= 0f ? 1f : (d - lengths[k - 1]) / seg);
            });
        }
        public static int DOPause(this Transform target) { return DOTween.Pause(target); }
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color? start = null;
            return new Tweener(target, duration, t =>
            {
                if (start == null) start = target.color;
                Color a = start.Value;
                target.color = new Color(a.r + (endValue.r - a.r) * t, a.g + (endValue.g - a.g) * t, a.b + (endValue.b - a.b) * t, a.a + (endValue.a - a.a) * t);
            });
        }
    }
}
