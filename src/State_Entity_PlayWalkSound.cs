/*
 * On entering the state, reads the absolute value of the animator's speed parameter. It plays the
 * footstep rule only when that value is above walkVolume, passing half the speed. For example,
 * speed -0.6 becomes 0.6, which passes 0.2 and plays with 0.3.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

public class State_Entity_PlayWalkSound : StateMatchineBase
{
    public float walkVolume = 0.2f;
    public string walkSpeedName = "speed";
    public WalkFootFxRuleData WalkFootFxRule;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        float walkSpeed = Mathf.Abs(animator.GetFloat(walkSpeedName));
        if (walkSpeed > walkVolume)
        {
            WalkFootFxRule.Play(animator.transform.position, walkSpeed / 2, _gameObject);
        }
    }
}
