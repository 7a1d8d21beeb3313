/*
 * Animator state behaviour whose per-frame state update is empty, so it adds no logic to the
 * state.
 */
using UnityEngine;

public class LogoSmallS : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
