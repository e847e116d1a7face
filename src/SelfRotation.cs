/*
 * Spins this transform endlessly by rotationTo each second, in increments, and keeps turning while
 * game time is paused.
 */
using UnityEngine;
using Holoville.HOTween;
public class SelfRotation : MonoBehaviour {

    public Vector3 rotationTo = new Vector3(0, 0, 90);
	// Use this for initialization
	void Start () {
        HOTween.To(transform, 1.0f, new TweenParms().Prop("localRotation", rotationTo, true).Loops(-1, LoopType.Incremental).Ease(EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
}
