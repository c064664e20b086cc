// Replacement for DOTween: tweens and sequences stepped by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// This stub has only four of DOTween's eases; as in DOTween, a new tween starts with OutQuad.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutSine }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// DOTween's FastBeyond360 and WorldAxisAdd modes do not exist in this stub.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweener.Float(null, duration, () => getter(), x => setter(x), endValue);

        /// <summary>
        /// The stub matches only a tween's target here because it has no ids, whereas DOTween also
        /// matches an id set with SetId.
        /// </summary>
        public static bool IsTweening(object targetOrId) => active.Exists(t => t.target == targetOrId && !t.killed && !t.complete);

        internal static void Add(Tween t) { if (!active.Contains(t)) active.Add(t); }
        internal static void Remove(Tween t) => active.Remove(t);
        internal static int Kill(object target)
        {
            var list = active.FindAll(t => t.target == target);
            foreach (var t in list) t.Kill();
            return list.Count;
        }
        internal static void Clear() => active.Clear();

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed || !t.playing) continue;
                if (t.TargetGone) { t.Kill(); continue; }
                t.elapsed += t.isIndependentUpdate ? unscaledDeltaTime : deltaTime;
                t.Render();
                // A finished tween is only dropped from the list and is not killed, so its onKill
                // never runs. In DOTween, tweens are killed on completion by default, which calls
                // OnKill.
                if (t.complete) active.Remove(t);
            }
        }
    }

    public abstract class Tween
    {
        public TweenCallback onKill, onUpdate, onComplete;
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, isRelative, playing = true, started, complete, killed, nested;

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        protected Tween() => DOTween.Add(this);

        internal void Render()
        {
            if (!started) { started = true; Startup(); }
            bool done = loops >= 0 && elapsed >= Full;
            int loop = done ? loops - 1 : duration > 0 ? (int)(elapsed / duration) : 0;
            ApplyAt(loop, done ? duration : Math.Max(0f, elapsed - loop * duration));
            if (killed) return;
            onUpdate?.Invoke();
            if (done && !complete) { complete = true; onComplete?.Invoke(); }
        }

        /// <summary>
        /// Kill takes no complete argument here and always stops the tween where it is, unlike
        /// DOTween's Kill(true), which first sends the tween to its end.
        /// </summary>
        public void Kill()
        {
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            onKill?.Invoke();
        }

        protected virtual void Startup() { }
        internal abstract void ApplyAt(int loop, float time);
        internal abstract void Rewind();

        public bool IsPlaying() => playing && !complete && !killed;
    }

    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> setup;
        Action<float> apply;

        Tweener(object target, float duration, Func<Tweener, Action<float>> setup)
        {
            this.target = target; this.duration = duration; this.setup = setup;
        }

        protected override void Startup() => apply = setup(this);

        internal override void ApplyAt(int loop, float time)
        {
            float p = duration > 0 ? time / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            apply((loopType == LoopType.Incremental ? loop : 0) + Eval(ease, p));
        }

        internal override void Rewind()
        {
            if (started) apply(0f);
            elapsed = 0; complete = false;
        }

        static float Eval(Ease e, float p) => e switch
        {
            Ease.Linear => p,
            Ease.InQuad => p * p,
            Ease.InOutSine => -0.5f * (Mathf.Cos(Mathf.PI * p) - 1f),
            _ => -p * (p - 2f),
        };

        internal static Tweener Float(object target, float d, Func<float> get, Action<float> set, float end) =>
            new Tweener(target, d, tw => { float s = get(), c = tw.isRelative ? end : end - s; return k => set(s + c * k); });

        internal static Tweener Vector(object target, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            new Tweener(target, d, tw => { Vector3 s = get(), c = tw.isRelative ? end : end - s; return k => set(s + c * k); });

        internal static Tweener Colour(object target, float d, Func<Color> get, Action<Color> set, Color end) =>
            new Tweener(target, d, tw => { Color s = get(); return k => set(Color.LerpUnclamped(s, end, k)); });

        internal static Tweener Rotation(object target, float d, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, RotateMode mode) =>
            new Tweener(target, d, tw =>
            {
                Quaternion q = get();
                if (mode == RotateMode.LocalAxisAdd) return k => set(q * Quaternion.Euler(end * k));
                Vector3 s = q.eulerAngles, c = tw.isRelative ? end : end - s;
                if (!tw.isRelative && mode == RotateMode.Fast) c = new Vector3(Wrap(c.x), Wrap(c.y), Wrap(c.z));
                return k => set(Quaternion.Euler(s + c * k));
            });

        static float Wrap(float a) => ((a % 360f) + 540f) % 360f - 180f;
    }

    // A sequence that has completed is emptied by the next Append or Join and plays again.
    public class Sequence : Tween
    {
        class Item { public float start; public Tween tween; public TweenCallback callback; public bool done; }

        readonly List<Item> items = new List<Item>();
        float lastInsert;
        int curLoop;

        internal Sequence() { }

        void Clear()
        {
            items.Clear();
            elapsed = duration = lastInsert = 0; curLoop = 0; complete = false;
            if (!killed) DOTween.Add(this);
        }

        Sequence Insert(bool join, Tween t, TweenCallback cb, float length)
        {
            if (complete) Clear();
            if (t != null) { DOTween.Remove(t); t.nested = true; length = t.Full; }
            float at = join ? lastInsert : duration;
            items.Add(new Item { start = at, tween = t, callback = cb });
            lastInsert = at;
            duration = Math.Max(duration, at + length);
            return this;
        }

        public Sequence Append(Tween t) => Insert(false, t, null, 0);
        public Sequence Join(Tween t) => Insert(true, t, null, 0);
        public Sequence AppendCallback(TweenCallback callback) => Insert(false, null, callback, 0);
        public Sequence AppendInterval(float interval) => Insert(false, null, null, interval);

        internal override void ApplyAt(int loop, float time)
        {
            if (loop > curLoop)
            {
                Forward(duration);
                if (killed) return;
                for (int i = items.Count - 1; i >= 0; i--) { items[i].tween?.Rewind(); items[i].done = false; }
                curLoop = loop;
            }
            Forward(time);
        }

        void Forward(float time)
        {
            foreach (var it in items.ToArray())
            {
                if (it.done || time < it.start) continue;
                if (it.tween == null) { it.done = true; it.callback?.Invoke(); }
                else if (it.tween.TargetGone) { Kill(); }
                else
                {
                    it.tween.elapsed = Math.Min(time - it.start, it.tween.Full);
                    it.tween.Render();
                    it.done = it.tween.complete;
                }
                if (killed || !items.Contains(it)) return;
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--) { items[i].tween?.Rewind(); items[i].done = false; }
            elapsed = 0; curLoop = 0; complete = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { if (!t.started) t.isRelative = true; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (!t.nested && !t.started) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.SetLoops(loops); t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            if (!t.nested && !t.killed && !t.complete) DOTween.Add(t);
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

        // Sends a finite tween to its end at once.
        public static void Complete(this Tween t) { if (!t.killed && !t.complete && t.loops >= 0) { t.elapsed = t.Full; t.Render(); } }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            Tweener.Vector(t, duration, () => t.position, v => t.position = v, endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Tweener.Vector(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            Tweener.Float(t, duration, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweener.Rotation(t, duration, () => t.rotation, q => t.rotation = q, endValue, mode);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweener.Rotation(t, duration, () => t.localRotation, q => t.localRotation = q, endValue, mode);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            Tweener.Vector(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue));

        public static Tweener DOColor(this UnityEngine.UI.Graphic g, Color endValue, float duration) =>
            Tweener.Colour(g, duration, () => g.color, c => g.color = c, endValue);

        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float endValue, float duration) =>
            Tweener.Float(g, duration, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue);

        /// <summary>
        /// As with Kill, there is no complete argument, so matching tweens are only stopped and
        /// never sent to their end as DOTween's DOKill(true) does.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.Kill(target);
    }
}
