// Stand-in for the DOTween plug-in (DG.Tweening): tweens and sequences that advance with Time.deltaTime on a
// runner object and really move, scale, rotate and fade their targets; Append, Insert, AppendInterval,
// AppendCallback, loops (Restart, Yoyo, Incremental; -1 forever), OnComplete, SetAutoKill(false) with Restart and
// Pause, DOKill and DOTween.Kill. Eases are accepted and all run linear. A killed tween calls nothing more.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// SetEase stores this value, but nothing reads it, so every tween and sequence runs linear
        /// in this stub. DOTween applies the chosen curve, with OutQuad as its default.
        /// </summary>
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool killed;
        internal bool completed;
        internal bool nested;
        internal float elapsed;
        internal TweenCallback onComplete;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Moves the tween to a time on its own timeline and applies it.</summary>
        internal void Goto(float time)
        {
            elapsed = Math.Min(time, FullDuration);
            int loop = duration <= 0 ? Math.Max(loops, 1) - 1 : (int)Math.Floor(elapsed / duration);
            float local = duration <= 0 ? 1f : (elapsed - loop * duration) / duration;
            if (elapsed >= FullDuration && loop > 0 && local <= 0f)
            {
                loop--;
                local = 1f;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1f - local;
            Apply(local, loopType == LoopType.Incremental ? loop : 0);
        }

        internal abstract void Apply(float t, int increments);
        internal virtual void Rewind() { }

        /// <summary>Advances by dt; returns true once the tween has finished.</summary>
        internal bool Advance(float dt)
        {
            if (killed || completed) return true;
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return true;
            }
            Goto(elapsed + dt);
            if (elapsed < FullDuration) return false;
            completed = true;
            DOTween.Invoke(onComplete);
            return true;
        }
    }

    public class Tweener : Tween
    {
        readonly Action<float, int> m_Apply;
        readonly Action m_Startup;
        bool m_Started;

        internal Tweener(object target, float duration, Action startup, Action<float, int> apply)
        {
            this.target = target;
            this.duration = duration;
            m_Startup = startup;
            m_Apply = apply;
        }

        internal override void Apply(float t, int increments)
        {
            if (!m_Started)
            {
                m_Started = true;
                m_Startup?.Invoke();
            }
            m_Apply(t, increments);
        }

        internal override void Rewind()
        {
            if (m_Started) m_Apply(0f, 0);
        }
    }

    public sealed class Sequence : Tween
    {
        class Entry
        {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done;
        }

        readonly List<Entry> m_Entries = new List<Entry>();
        int m_Loop;

        internal void Add(float at, Tween t)
        {
            t.nested = true;
            DOTween.s_Tweens.Remove(t);
            m_Entries.Add(new Entry { At = at, Tween = t });
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback callback) => m_Entries.Add(new Entry { At = at, Callback = callback });

        internal override void Apply(float t, int increments)
        {
            int loop = duration <= 0 ? 0 : (int)Math.Floor(elapsed / duration);
            if (loops >= 0) loop = Math.Min(loop, Math.Max(loops, 1) - 1);
            while (m_Loop < loop)
            {
                // Finish this loop, then replay the timeline from its start.
                Play(duration);
                foreach (Entry e in m_Entries) e.Done = false;
                m_Loop++;
            }
            Play(elapsed - loop * duration);
        }

        void Play(float position)
        {
            foreach (Entry e in m_Entries)
            {
                if (e.Done || position < e.At) continue;
                if (e.Callback != null)
                {
                    e.Done = true;
                    DOTween.Invoke(e.Callback);
                    continue;
                }
                if (e.Tween.killed) continue;
                float local = position - e.At;
                e.Tween.Goto(Math.Min(local, e.Tween.FullDuration));
                if (local >= e.Tween.FullDuration)
                {
                    e.Done = true;
                    DOTween.Invoke(e.Tween.onComplete);
                }
            }
        }

        internal override void Rewind()
        {
            foreach (Entry e in Enumerable.Reverse(m_Entries))
            {
                e.Done = false;
                e.Tween?.Rewind();
            }
            m_Loop = 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        static GameObject s_Runner;

        class DOTweenComponent : MonoBehaviour
        {
            void Update() => DOTween.Update(Time.deltaTime);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (s_Runner == null)
            {
                s_Runner = new GameObject("[DOTween]");
                s_Runner.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(s_Runner);
            }
            s_Tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.playing || t.killed) continue;
                if (t.Advance(dt) && (t.killed || t.autoKill)) s_Tweens.Remove(t);
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>
        /// Only tweens whose target is this exact object are matched. DOTween also matches tweens
        /// whose id was set with SetId, which this stub lacks.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in s_Tweens.Where(t => t.target == targetOrId && !t.nested).ToArray())
            {
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.duration, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

        /// <summary>
        /// includeDelay is ignored because tweens here have no delay; in DOTween it decides whether
        /// the start delay is replayed.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t.killed) return;
            t.Rewind();
            t.elapsed = 0f;
            t.completed = false;
            t.playing = true;
            if (!DOTween.s_Tweens.Contains(t)) DOTween.s_Tweens.Add(t);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete && !t.completed) t.Goto(t.FullDuration);
            t.killed = true;
            DOTween.s_Tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => { from = get(); to = end(from); },
                (t, inc) => set(Vector3.LerpUnclamped(from, to, t) + (to - from) * inc)));
        }

        static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = get(), (t, inc) => set(Lerp(from, end, t) + (end - from) * inc)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.localScale, v => target.localScale = v, _ => endValue);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.position, v => target.position = v, _ => endValue);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, _ => endValue);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(from.x, endValue, from.z));

        static Tweener Rotate(Transform target, float duration, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, RotateMode mode)
        {
            Vector3 from = Vector3.zero, by = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    // Only FastBeyond360 is treated differently: WorldAxisAdd and LocalAxisAdd
                    // behave like Fast, turning to endValue by the shortest angles. DOTween
                    // instead adds endValue to the current rotation for those modes.
                    from = get().eulerAngles;
                    by = mode == RotateMode.FastBeyond360 ? endValue - from : new Vector3(Shortest(endValue.x - from.x), Shortest(endValue.y - from.y), Shortest(endValue.z - from.z));
                },
                (t, inc) => set(Quaternion.Euler(from + by * (t + inc)))));
        }

        static float Shortest(float delta)
        {
            delta %= 360f;
            if (delta > 180f) delta -= 360f;
            if (delta < -180f) delta += 360f;
            return delta;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, duration, () => target.rotation, q => target.rotation = q, endValue, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, duration, () => target.localRotation, q => target.localRotation = q, endValue, mode);

        /// <summary>Moves through the waypoints from the current position, at an even speed along straight segments.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            // pathType and pathMode are ignored, so CatmullRom also moves in straight lines,
            // unlike DOTween, which curves through the waypoints for CatmullRom.
            var points = new List<Vector3>();
            float total = 0f;
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    points.Clear();
                    points.Add(target.localPosition);
                    points.AddRange(path);
                    total = 0f;
                    for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
                },
                (t, inc) =>
                {
                    float d = t * total;
                    for (int i = 1; i < points.Count; i++)
                    {
                        float seg = Vector3.Distance(points[i - 1], points[i]);
                        if (d <= seg || i == points.Count - 1)
                        {
                            target.localPosition = Vector3.Lerp(points[i - 1], points[i], seg <= 0 ? 1f : d / seg);
                            return;
                        }
                        d -= seg;
                    }
                }));
        }

        /// <summary>Adds its offset to the position, so other moves on the same target blend with it.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, null, (t, inc) =>
            {
                Vector3 offset = byValue * (t + inc);
                target.localPosition += offset - applied;
                applied = offset;
            }));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Float(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Float(target, duration, () => target.alpha, a => target.alpha = a, endValue);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
