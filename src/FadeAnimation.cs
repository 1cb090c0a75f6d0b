/*
 * Animator state behaviour that shrinks the animated object toward zero scale over the time given
 * by the animator's timeBeforeDisappear float.
 */
using UnityEngine;

public class FadeAnimation : StateMachineBehaviour
{
    float time;

    Vector3 originalScale;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        originalScale = animator.transform.localScale;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        time += Time.deltaTime;

        // Fraction of the fade done: with timeBeforeDisappear at 2 and 1 second elapsed this is
        // 0.5, so the scale is half the one captured on entering the state.
        var mixValue = time / animator.GetFloat("timeBeforeDisappear");

        if (animator.transform.localScale.x > 0)
        {
            animator.transform.localScale = originalScale * (1-mixValue);

        }
    }
}
