/*
 * When the state ends, plays the configured effect at the position of the owner's body point
 * chosen by ShowFxBodyPoint.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

public class State_Entity_PlayFx : StateMatchineBase
{
    public FxData FxData;
    public BodyPointType ShowFxBodyPoint;

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        FxData.PlayFx(_gameObject.GetInterface<IBodyPoint>().GetBodyPoint(ShowFxBodyPoint).position);
    }
}
