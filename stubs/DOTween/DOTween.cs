// Replacement for DOTween: not DOTween, a small tween engine with only the members the project's
// scripts call, advanced each frame by the Unity stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<T>();

    public delegate void DOSetter<T>(T value);

    public enum Ease { Linear, OutQuad, OutBack }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// A running animation of one value, from the value it has when it starts
    /// </summary>
    public class Tween
    {
        internal object target, id;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool paused, killed;
        internal Func<Action<float>> begin;
        Action<float> apply;

        public void Kill() { killed = true; }

        public void TogglePause() { paused = !paused; }

        internal void Advance(float dt)
        {
            if (paused) return;
            elapsed += dt;
            if (elapsed < delay) return;
            if (apply == null) apply = begin();
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            apply(Eased(backwards ? 1 - t : t));
            if (t < 1) return;
            if (loops < 0 || ++loopsDone < loops)
            {
                elapsed = delay;
                return;
            }
            killed = true;
            if (onComplete != null) onComplete();
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: return 1 + (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>
    /// A tween made by DOTween.To or a shortcut
    /// </summary>
    public class Tweener : Tween { }

    /// <summary>
    /// Tweens advanced each frame from a hidden updater behaviour
    /// </summary>
    public static class DOTween
    {
        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween tween in tweens.ToList())
                {
                    if (!tween.killed && tween.target is UnityEngine.Object o && o == null) tween.killed = true;
                    if (!tween.killed) tween.Advance(Time.deltaTime);
                }
                tweens.RemoveAll(t => t.killed);
            }
        }

        static readonly List<Tween> tweens = new List<Tween>();
        static Updater updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration);
        }

        internal static Tweener To(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(target, duration, () =>
            {
                float from = getter();
                return p => setter(from + (endValue - from) * p);
            });
        }

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            if (updater == null)
            {
                tweens.Clear();
                updater = new GameObject("[DOTween]").AddComponent<Updater>();
            }
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Kills the tweens with this id or target
        /// </summary>
        public static int Kill(object targetOrId)
        {
            var found = Alive().Where(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId)).ToList();
            found.ForEach(t => t.Kill());
            return found.Count;
        }

        public static void KillAll() { Alive().ForEach(t => t.Kill()); }

        /// <summary>
        /// The tweens with this id, or null when there are none
        /// </summary>
        public static List<Tween> TweensById(object id)
        {
            var found = Alive().Where(t => Equals(t.id, id)).ToList();
            return found.Count == 0 ? null : found;
        }

        /// <summary>
        /// The running tweens; none once the scene that held the updater is gone
        /// </summary>
        static List<Tween> Alive()
        {
            if (updater == null) tweens.Clear();
            return tweens.Where(t => !t.killed).ToList();
        }
    }

    /// <summary>
    /// Settings chained on a tween
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        /// <summary>
        /// -1 loops forever
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>
    /// Tweens of transforms and sprite renderers
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return Move(t, duration, () => t.position, v => t.position = v, end);
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration)
        {
            return DOTween.To(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration);
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration)
        {
            return DOTween.To(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, end);
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return Move(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration)
        {
            // The Euler angles are interpolated channel by channel here, so going from 350 to 10
            // turns back through 340 degrees. DOTween's default rotate mode takes the shortest
            // route, which is 20 degrees.
            return Move(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, end);
        }

        /// <summary>
        /// Moves to end in numJumps arcs of the given height
        /// </summary>
        public static Tweener DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here, whereas in DOTween true rounds the tweened
            // values to whole numbers.
            return DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.position;
                return p =>
                {
                    float arc = p * numJumps % 1;
                    t.position = from + (end - from) * p + new Vector3(0, jumpPower * 4 * arc * (1 - arc));
                };
            });
        }

        public static Tweener DOColor(this SpriteRenderer r, Color end, float duration)
        {
            return DOTween.Add(r, duration, () =>
            {
                Color from = r.color;
                return p => r.color = new Color(Lerp(from.r, end.r, p), Lerp(from.g, end.g, p), Lerp(from.b, end.b, p), Lerp(from.a, end.a, p));
            });
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            // The rgb channels are read at call time and tweened along with alpha, so a color
            // change made before the tween starts is undone. DOTween's DOFade changes only the
            // alpha channel.
            Color c = r.color;
            return r.DOColor(new Color(c.r, c.g, c.b, end), duration);
        }

        /// <summary>
        /// Kills the tweens of this target
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }

        static Tweener Move(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = get();
                return p => set(from + (end - from) * p);
            });
        }

        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }
    }
}
