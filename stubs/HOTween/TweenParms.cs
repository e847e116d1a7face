// Stand-in for HOTween's TweenParms: the fluent settings of a tween.
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent e);
    }

    public class TweenEvent
    {
        public Tweener tween;
    }

    public class TweenParms
    {
        internal string property;
        internal Vector3 value;
        internal bool relative;
        internal bool autoKill = true;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal UpdateType updateType = Holoville.HOTween.UpdateType.Update;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallbackWParms onStepComplete;

        // "position"/"localPosition" take a position; "rotation"/"localRotation" take Euler angles.
        public TweenParms Prop(string name, Vector3 endValue, bool isRelative)
        {
            // Each call replaces the one stored property, unlike HOTween, where every Prop call
            // adds another property to the same tween.
            property = name;
            value = endValue;
            relative = isRelative;
            return this;
        }

        public TweenParms AutoKill(bool kill) { autoKill = kill; return this; }
        public TweenParms Loops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public TweenParms Ease(EaseType type) { ease = type; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms UpdateType(UpdateType type) { updateType = type; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallbackWParms callback) { onStepComplete = callback; return this; }
    }
}
