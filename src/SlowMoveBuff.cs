/*
 * Buff that slows the holder's UnitPlayerWalk by SlowSpeed when it begins and resets the speed
 * scale to 0 when it ends.
 */
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "SlowMoveBuff", menuName = "GameMain/Buff/SlowMoveBuff", order = 1)]
public class SlowMoveBuff : BuffData
{
    public float SlowSpeed = 0.2f;

    protected override void OnBuffBegin(HolderData holderData)
    {
        base.OnBuffBegin(holderData);
        // The scale is negated, so the default of 0.2 gives -0.2.
        holderData.Holder.GetComponent_C<UnitPlayerWalk>().SetSpeedScale(-SlowSpeed);
    }

    protected override void OnBuffEnd(HolderData holderData)
    {
        base.OnBuffEnd(holderData);
        holderData.Holder.GetComponent_C<UnitPlayerWalk>().SetSpeedScale(0);
    }
}
