/*
 * Runs three HOTween animations driven by Messenger events: a pusher moving back and forth without
 * end, a shake of shakeObject, and a raise, hold and lower of boarder for army attacks and raids.
 * Start adds the four listeners and starts the endless push, and OnDestroy removes them.
 * PushFurther requests are counted in pusherQueue and played one at a time after the main loop is
 * brought to an end. Shake requests are counted in shakeQueue and play back to back.
 * armyAttackTime is a countdown in whole seconds that keeps the boarder raised.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PushAndShake : MonoBehaviour
{

    public Tweener tweener;
    public Transform boarder;
    public Transform pusher;
    public Transform shakeObject;
    public float pushDuration = 2.0f;
    public Vector3 pusherEndPosition = new Vector3(0, 0, 4);
    public Vector3 pushFurtherPosition = new Vector3(0, 0, 8);
    public Vector3 boarderEndPosition = new Vector3(0, 2.7f, 0);
    public EaseType puseEase = EaseType.EaseInOutQuad;

    public float shakeDuration = 0.5f;
    public Vector3 shakeDirection = new Vector3(1, 1, 1);
    public Quaternion shakeRotation = new Quaternion(20, 0, 0, 0);
    public float shakeAmplitude = 0.2f;
    public float shakePeriod = 0.2f;

    /// <summary>
    /// Further pushes still to play; pushFurther raises it and PusherComplete lowers it.
    /// </summary>
    public int pusherQueue = 0;
    /// <summary>
    /// Seconds left to hold the boarder up; zero lets ArmyAttack start a new tween.
    /// </summary>
    public int armyAttackTime = 0;
    /// <summary>
    /// Shake cycles still to play, including the one running.
    /// </summary>
    public int shakeQueue = 0;
    public bool isRaid;

    public Tweener pushFurtherTweener;
    public Tweener shakeTweener;
    public Tweener armyAttackTweener;

    // Use this for initialization
    void Start()
    {
        HOTween.Init(true, true, true);
        Messenger.AddListener("Shake", Shake);
        Messenger.AddListener("PushFurther", pushFurther);
        Messenger.AddListener("ArmyAttack", ArmyAttack);
        Messenger.AddListener("Raid", Raid);
        // Relative yoyo move of pusher with infinite loops; AutoKill(false) keeps the tween alive
        // after it completes so pushFurtherComplete can restart it.
        tweener = HOTween.To(
           pusher,
           pushDuration,
           new TweenParms().
            Prop("position", pusherEndPosition, true).
               AutoKill(false).
            Loops(-1, LoopType.Yoyo).
            Ease(puseEase).
            OnComplete(PusherComplete));
    }
    void OnDestroy()
    {
        try
        {
            Messenger.RemoveListener("Shake", Shake);
        }
        catch { }

        try
        {
            Messenger.RemoveListener("PushFurther", pushFurther);
        }
        catch { }

        try
        {
            Messenger.RemoveListener("ArmyAttack", ArmyAttack);
        }
        catch { }

        try
        {
            Messenger.RemoveListener("Raid", Raid);
        }
        catch { }
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Takes one request from the queue and plays the further push: out by pushFurtherPosition
    /// relative to the current position and back, as two yoyo loops.
    /// </summary>
    void PusherComplete()
    {
        pusherQueue--;
        pushFurtherTweener = HOTween.To(
        pusher,
        pushDuration,
        new TweenParms().
        Prop("position", pushFurtherPosition, true).
        Loops(2, LoopType.Yoyo).
        Ease(EaseType.EaseInOutQuad).
        OnComplete(pushFurtherComplete));
    }

    public void Shake()
    {
        // A new shake starts only when none is queued; the count is clamped to zero before the
        // increment. Three quick calls start one shake and leave shakeQueue at 3, so three cycles
        // play.
        if (shakeQueue <= 0)
        {
            ShakeStart();
            shakeQueue = 0;
        }
        shakeQueue++;
    }

    public void ShakeStart()
    {
        // First half of a cycle: a relative shake along shakeDirection, then ShakeBack.
        shakeTweener = HOTween.Shake(
        shakeObject,
        shakeDuration,
        new TweenParms().
        Prop("position", shakeDirection, true).
        OnComplete(ShakeBack),
        shakeAmplitude,
        shakePeriod);
    }

    /// <summary>
    /// Second half: a shake with a zero relative offset, which ends in ShakeComplete.
    /// </summary>
    public void ShakeBack()
    {
        shakeTweener = HOTween.Shake(
            shakeObject,
            shakeDuration,
            new TweenParms().
            Prop("position", Vector3.zero, true).
            OnComplete(ShakeComplete),
            shakeAmplitude, shakePeriod);
    }
    public void ShakeComplete()
    {
        shakeQueue--;
        if (shakeQueue > 0)
        {
            ShakeStart();
        }
    }
    public void pushFurther()
    {
        pusherQueue++;
        // Ends the main tween at its start point: an even completedLoops means the outward leg is
        // running and two more legs finish it, an odd one means the return leg and one more. For
        // example, 4 completed gives 6 loops and 5 completed also gives 6.
        tweener.loops = (tweener.completedLoops % 2 == 1 ? 1 : 2) + tweener.completedLoops;
    }

    void pushFurtherComplete()
    {
        // Each queued request plays another further push before the main loop resumes.
        if (pusherQueue > 0)
        {
            PusherComplete();
        }
        else
        {
            // With the queue drained, infinite looping is restored and the main tween replays from
            // its start.
            tweener.loops = -1;
            tweener.Restart();
        }
    }

    public void ArmyAttack()
    {
        // Only starts the boarder tween when no hold is counting down; a call during a hold only
        // resets the timer.
        if (armyAttackTime == 0)
        {
            float waitTime = 0;
            // If the boarder is above zero in world space, the raise is delayed by half a second.
            if (boarder.transform.position.y > 0)
            {
                waitTime = 0.5f;
            }
            // Absolute move to boarderEndPosition and back, with each completed leg handled by
            // ArmyAttackStepComplete.
            armyAttackTweener = HOTween.To(
                boarder,
                0.5f,
                new TweenParms().
                Prop("localPosition", boarderEndPosition, false).
                Loops(2, LoopType.Yoyo).
                Ease(EaseType.EaseInOutQuad).
                Delay(waitTime).
                OnStepComplete(ArmyAttackStepComplete)
           );
        }

        // During a raid the timer is left for Raid to set.
        if (!isRaid)
        {
            armyAttackTime = DocumentObject.instance.document.ArmyAttackTime;
        }
    }

    public void Raid()
    {
        isRaid = true;
        ArmyAttack();
        // Set after ArmyAttack so the raid length replaces any attack length; isRaid is cleared
        // half a second after that many seconds.
        armyAttackTime = DocumentObject.instance.document.RaidTime;
        Invoke("RaidFinished", armyAttackTime + 0.5f);
    }

    public void RaidFinished()
    {
        isRaid = false;
    }

    void ArmyAttackStepComplete(TweenEvent e)
    {
        StartCoroutine(ArmyAttackStepCompleteEnumerator(e));
    }

    IEnumerator ArmyAttackStepCompleteEnumerator(TweenEvent e)
    {
        // Pauses at the end of a leg and counts armyAttackTime down once per second before
        // resuming; with a value of 5 the boarder stays up about five seconds.
        e.tween.Pause();
        while (armyAttackTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            armyAttackTime--;
        }
        e.tween.Play();
        if (isRaid)
        {
            isRaid = false;
        }
    }
}
