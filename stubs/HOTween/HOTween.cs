// Stand-in for HOTween (Holoville.HOTween): the tween engine; a hidden driver object updates the tweens every frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseOutQuad, EaseInOutQuad }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Update, TimeScaleIndependentUpdate }

    public static class HOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static HOTweenDriver driver;

        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverloading)
        {
            Driver();
        }

        public static Tweener To(Transform target, float duration, TweenParms parms)
        {
            return Add(new Tweener(target, duration, parms, false, 0f, 0f));
        }

        // Oscillates around the target's own value (start value), with the parms' value times amplitude
        // as the peak offset, one swing every period seconds, fading out to end exactly there.
        public static Tweener Shake(Transform target, float duration, TweenParms parms, float amplitude, float period)
        {
            return Add(new Tweener(target, duration, parms, true, amplitude, period));
        }

        internal static Tweener Add(Tweener t)
        {
            Driver();
            if (!tweens.Contains(t)) tweens.Add(t);
            return t;
        }

        static void Driver()
        {
            if (driver != null) return;
            GameObject go = new GameObject("HOTween");
            driver = go.AddComponent<HOTweenDriver>();
            Object.DontDestroyOnLoad(go);
        }
    }

    // Hidden driver: updates every tween in its Update (scaled time, or real time for TimeScaleIndependentUpdate).
    public class HOTweenDriver : MonoBehaviour
    {
        float lastReal = -1f;

        void Update()
        {
            float now = Time.realtimeSinceStartup;
            float real = lastReal < 0f ? 0f : now - lastReal;
            lastReal = now;
            foreach (Tweener t in HOTween.tweens.ToArray())
            {
                if (t.target == null) HOTween.tweens.Remove(t);
                else t.Update(t.updateType == UpdateType.TimeScaleIndependentUpdate ? real : Time.deltaTime);
            }
        }
    }
}
