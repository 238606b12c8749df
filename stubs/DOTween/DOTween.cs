// Stand-in for DOTween (not DOTween itself): the transform tweens that the game's scripts call,
// moved each frame by the engine stand-in's loop, linearly.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        bool unscaled;
        TweenCallback onComplete;

        static Tweener() { Engine.onFrame += Update; }

        internal Tweener(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }
        public Tweener SetLoops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }
        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void Kill(Transform target, bool complete)
        {
            foreach (Tweener t in running.Where(t => ReferenceEquals(t.target, target)).ToList())
            {
                if (complete) t.End();
                else running.Remove(t);
            }
        }

        void End()
        {
            apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
            running.Remove(this);
            onComplete?.Invoke();
        }

        static void Update()
        {
            running.RemoveAll(t => t.target == null);
            foreach (Tweener t in running.ToList())
            {
                if (!running.Contains(t)) continue;
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float done = t.elapsed / t.duration;
                if (t.loops >= 0 && done >= t.loops - 0.0001f)
                {
                    t.End();
                    continue;
                }
                int loop = (int)done;
                // Progress follows time linearly in this stub; DOTween itself eases with OutQuad
                // by default.
                t.apply(t.loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - (done - loop) : done - loop);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return new Tweener(target, duration, k => target.localPosition = new Vector3(from + (endValue - from) * k, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return new Tweener(target, duration, k => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * k, target.localPosition.z));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, k => target.localScale = new Vector3(
                from.x + (endValue.x - from.x) * k, from.y + (endValue.y - from.y) * k, from.z + (endValue.z - from.z) * k));
        }

        /// <summary>Stops the target's tweens; with complete, first sets each to its end value and runs its OnComplete.</summary>
        public static void DOKill(this Transform target, bool complete = false) { Tweener.Kill(target, complete); }
    }
}
