// Stand-in for DOTween (DG.Tweening), the tween library: a small real replacement for what the game
// calls. A tween moves its transform's local x frame by frame, linearly, and stops when its target
// is destroyed.
using UnityEngine;
using System.Collections.Generic;

namespace DG.Tweening
{
    public enum LoopType
    {
        Yoyo
    }

    public enum Ease
    {
        Linear
    }

    public class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        private readonly Transform target;
        private readonly float from, to, duration;
        private float elapsed;
        internal int loops = 1;

        static Tween()
        {
            Engine.update += () => running.RemoveAll(tween => !tween.Step(Time.deltaTime));
        }

        internal Tween(Transform target, float to, float duration)
        {
            this.target = target;
            this.to = to;
            this.duration = duration;
            from = target.localPosition.x;
            running.Add(this);
        }

        /// <summary>
        /// Each loop is one leg; with Yoyo the odd legs run back. -1 loops: for ever.
        /// </summary>
        private bool Step(float deltaTime)
        {
            if (target == null)
            {
                return false;
            }
            elapsed += deltaTime;
            int leg = (int)(elapsed / duration);
            bool done = loops != -1 && leg >= loops;
            if (done)
            {
                leg = loops - 1;
            }
            float progress = done ? 1 : elapsed / duration - leg;
            float x = leg % 2 == 1 ? to + (from - to) * progress : from + (to - from) * progress;
            target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z);
            return !done;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        /// <summary>
        /// Linear is the only ease there is.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }
    }
}
