/*
 * Coroutine helper that shows the first frame of a transition clip, waits a configured delay and
 * then plays the clip. The object can optionally be deactivated while it waits.
 */
using System.Collections;
using UnityEngine;

public class ScreenAnimationDelay : MonoBehaviour
{
    public bool deactivateInBetween = false;
    public float delayTransitionOn = 1f;
    public float delayTransitionOff = 1f;

    /// <summary>
    /// Picks the on or off clip name and its matching delay, then returns the second overload's
    /// coroutine, which the caller must start.
    /// </summary>
    public IEnumerator PlayAnimationDelayed(bool _transitionOn)
    {
        string animationName = ScreenBase.TRANSITION_OFF_NAME;
        float delay = this.delayTransitionOff;
        if (_transitionOn)
        {
            animationName = ScreenBase.TRANSITION_ON_NAME;
            delay = this.delayTransitionOn;
        }
        return this.PlayAnimationDelayed(animationName, delay);
    }

    public IEnumerator PlayAnimationDelayed(string animationName, float animationDelay)
    {
        // If the clip is missing, the coroutine ends without any change.
        if (animation[animationName])
        {
            animation[animationName].time = 0.1f; // -> set time to something to trigger updating flags
            animation[animationName].enabled = true; // -> This one propagates properly...
            animation[animationName].weight = 1.0f;
            animation[animationName].normalizedTime = 0.0f;

            // Samples the clip's start pose and then disables the state, so during the wait the
            // object holds the first frame instead of its previous pose.
            animation.Sample();
            animation[animationName].enabled = false;
            if (animationDelay > 0f)
            {
                if (deactivateInBetween)
                {
                    // Deactivated only when there is a positive delay, and reactivated right
                    // before the clip plays.
                    gameObject.SetActiveRecursively(false);
                }
                yield return new WaitForSeconds(animationDelay);
                if (deactivateInBetween)
                {
                    gameObject.SetActiveRecursively(true);
                }
            }
            animation.Play(animationName);
        }
        else
        {
            yield break;
        }
    }
}
