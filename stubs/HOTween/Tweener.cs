// Stand-in for HOTween's Tweener: moves one Transform property with loops, easing, delay and callbacks.
using System;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        public int loops;
        public int completedLoops { get; private set; }
        public bool isComplete { get; private set; }
        public bool isPaused { get; private set; }

        internal readonly Transform target;
        internal readonly UpdateType updateType;
        readonly TweenParms p;
        readonly float duration, amplitude, period;
        readonly bool shake;
        bool started;
        float wait, time;
        Vector3 from, change;

        internal Tweener(Transform target, float duration, TweenParms parms, bool shake, float amplitude, float period)
        {
            this.target = target;
            this.duration = duration;
            p = parms;
            this.shake = shake;
            this.amplitude = amplitude;
            this.period = period;
            loops = parms.loops;
            updateType = parms.updateType;
            wait = parms.delay;
        }

        public void Pause() { isPaused = true; }

        public void Play() { isPaused = false; }

        // Back to the start value and playing again from the first loop.
        public void Restart()
        {
            completedLoops = 0;
            time = 0f;
            isComplete = isPaused = false;
            if (started) Set(from);
            HOTween.Add(this);
        }

        internal void Update(float dt)
        {
            if (isPaused || isComplete) return;
            if (wait > 0f && (wait -= dt) > 0f) return;
            if (!started)
            {
                started = true;
                from = Get();
                change = p.relative ? p.value : p.value - from;
            }
            time += dt;
            bool step = time >= duration;
            if (step)
            {
                time -= duration;
                completedLoops++;
                isComplete = loops >= 0 && completedLoops >= loops;
            }
            Set(step ? Value(completedLoops - 1, 1f) : Value(completedLoops, time / duration));
            if (!step) return;
            if (p.onStepComplete != null) p.onStepComplete(new TweenEvent { tween = this });
            if (!isComplete) return;
            if (p.autoKill) HOTween.tweens.Remove(this);
            if (p.onComplete != null) p.onComplete();
        }

        // The value in loop k at fraction f of the loop.
        Vector3 Value(int k, float f)
        {
            if (shake)
                return from + change * (amplitude * (1f - f) * (float)Math.Sin(2 * Math.PI * f * duration / period));
            bool back = p.loopType == LoopType.Yoyo && k % 2 == 1;
            float e = Ease(back ? 1f - f : f);
            return from + change * (p.loopType == LoopType.Incremental ? k + e : e);
        }

        /// <summary>
        /// Only these two curves are shaped here and every other EaseType runs linearly, whereas
        /// HOTween computes each of its ease types.
        /// </summary>
        float Ease(float f)
        {
            switch (p.ease)
            {
                case EaseType.EaseOutQuad: return -f * (f - 2f);
                case EaseType.EaseInOutQuad: return f < 0.5f ? 2f * f * f : -2f * f * f + 4f * f - 1f;
                default: return f;
            }
        }

        Vector3 Get()
        {
            switch (p.property)
            {
                case "position": return target.position;
                case "localPosition": return target.localPosition;
                case "rotation": return target.eulerAngles;
                case "localRotation": return target.localEulerAngles;
            }
            // Only these four Transform properties can be tweened here and any other name throws,
            // whereas HOTween tweens any field or property of the target by name.
            throw new ArgumentException("HOTween stand-in: unknown property " + p.property);
        }

        void Set(Vector3 v)
        {
            switch (p.property)
            {
                case "position": target.position = v; break;
                case "localPosition": target.localPosition = v; break;
                case "rotation": target.rotation = Quaternion.Euler(v); break;
                case "localRotation": target.localRotation = Quaternion.Euler(v); break;
            }
        }
    }
}
