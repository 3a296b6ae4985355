/*
 * Counts time in an animator float. The float is reset to 0 when the state is entered, then raised
 * on each update by deltaTime times ChagreSpeed, so at speed 1 it reads about 2 after two seconds.
 */
using UnityEngine;

public class State_Player_ChargeNoAttackTime : StateMatchineBase
{
    public string ChargeParams = "noattacktime";
    public float ChagreSpeed = 1;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        animator.SetFloat(ChargeParams, 0);
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);

        animator.SetFloat(ChargeParams, animator.GetFloat(ChargeParams) + Time.deltaTime * ChagreSpeed);
    }
}
