/*
 * Shakes the camera with the configured shake data, through the camera logic singleton, each time
 * the state is entered.
 */
using GARMERO;
using UnityEngine;

public class State_Common_ShakeCamera : StateMatchineBase
{
    public CameraShakeData ShakeData;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);

        Logic_Camera.Instance.ShakeCamera(ShakeData);
    }
}
