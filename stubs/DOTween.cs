// Replacement for DOTween (DG.Tweening): not DOTween. Real tweening of the calls the game makes,
// ticked each frame by a hidden DontDestroyOnLoad object made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only these three eases exist here, with their curves worked out in Tween.Apply, while
    /// DOTween's Ease enum has many more.
    /// </summary>
    public enum Ease { Linear, InBack, OutQuad }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast }
    public enum PathType { Linear }
    public enum PathMode { Full3D }
    public delegate void TweenCallback();

    /// <summary>
    /// Moves a value from where it stands when its delay ends to the end value, or along a path.
    /// </summary>
    public class Tween
    {
        internal Object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 start, end;
        internal Vector3[] path;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started, killed;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        bool LastLoop => loops >= 0 && loopsDone + 1 >= loops;

        /// <summary>Advances the tween; false once it is finished, killed or its target destroyed.</summary>
        internal bool Update(float dt)
        {
            if (killed || !target) return false;
            delay -= dt;
            if (delay > 0) return true;
            if (!started)
            {
                started = true;
                start = getter();
                if (path != null) path[0] = start;
            }
            elapsed += -delay;
            delay = 0;
            while (duration > 0 && elapsed >= duration && !LastLoop)
            {
                elapsed -= duration;
                loopsDone++;
                if (loopType == LoopType.Incremental) { Vector3 change = end - start; start = end; end += change; }
            }
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            Apply(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1 - t : t);
            if (t < 1 || !LastLoop) return true;
            onComplete?.Invoke();
            return false;
        }

        void Apply(float t)
        {
            float e = ease == Ease.Linear ? t : ease == Ease.InBack ? t * t * (2.70158f * t - 1.70158f) : t * (2 - t);
            setter(path != null ? PointAt(e) : start + (end - start) * e);
        }

        /// <summary>The point at fraction e of the path's length: even speed along the points.</summary>
        Vector3 PointAt(float e)
        {
            float length = 0;
            for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
            float d = Mathf.Clamp(e, 0, 1) * length;
            for (int i = 1; i < path.Length; i++)
            {
                float segment = Vector3.Distance(path[i - 1], path[i]);
                if (d <= segment && segment > 0) return path[i - 1] + (path[i] - path[i - 1]) * (d / segment);
                d -= segment;
            }
            return path[path.Length - 1];
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent ins;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Tween tween)
        {
            if (ins == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                ins = go.AddComponent<DOTweenComponent>();
            }
            ins.tweens.Add(tween);
            return tween;
        }

        internal static void Kill(Object target)
        {
            if (ins != null) ins.tweens.ForEach(tween => tween.killed |= ReferenceEquals(tween.target, target));
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (!tween.Update(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) =>
            DOTweenComponent.Add(new Tween { target = target, getter = getter, setter = setter, end = end, duration = duration });

        public static Tween DOMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0), duration);

        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0), duration);

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue), duration);

        /// <summary>
        /// The mode argument is not used, here and in DOLocalRotate. Each Euler component is
        /// interpolated on its own from the current eulerAngles to endValue, so a turn can go the
        /// long way round, while DOTween's RotateMode.Fast always takes the shortest way.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) =>
            To(t, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration);

        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) =>
            To(t, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration);

        public static Tween DOScale(this Transform t, float endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Tween tween = To(t, () => t.position, v => t.position = v, path[path.Length - 1], duration);
            tween.path = new Vector3[path.Length + 1];
            path.CopyTo(tween.path, 1);
            return tween;
        }

        public static Tween DOFade(this Image image, float endValue, float duration) =>
            To(image, () => new Vector3(image.color.a, 0), v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), new Vector3(endValue, 0), duration);

        public static Tween DOFade(this AudioSource source, float endValue, float duration) =>
            To(source, () => new Vector3(source.volume, 0), v => source.volume = v.x, new Vector3(endValue, 0), duration);

        /// <summary>Kills the target's tweens where they stand; the game only calls it with complete false.</summary>
        public static void DOKill(this Component target, bool complete = false) { DOTweenComponent.Kill(target); }
    }
}
