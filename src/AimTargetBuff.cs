/*
 * Repeatedly points the holder's target at the player object for the buff's lifetime, reporting
 * Start, Running on each retarget, and End through holderData.OnPlaying. The loop runs while
 * Time.time is below the end time from GetOverTime, ResumeCommand stays true and the Buff flag in
 * GlobalCancel is not set, yielding one frame per pass.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "AimTargetBuff", menuName = "GameMain/Buff/" + nameof(AimTargetBuff), order = 1)]
public class AimTargetBuff : BuffData
{

    public override async UniTask BeginBuff(HolderData holderData)
    {
        holderData.OnPlaying?.Invoke(PlayState.Start);
        var selfHaveTarget = holderData.Holder.GetInterface<IHaveTarget>();
        float nextRun = GetNextCDTime();
        float overTime = GetOverTime();
        while (Time.time < overTime && holderData.ResumeCommand && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Buff))
        {
            // While the time scale is zero, the buff only yields; Time.time does not advance then,
            // so the schedule picks up after the pause.
            while (Time.timeScale == 0)
            {
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
            }
            // Retargeting happens only once the time from GetNextCDTime has passed, and a new time
            // is then drawn.
            if (Time.time > nextRun)
            {
                if (LogicSingleton<Logic_Player>.GO != null)
                {
                    selfHaveTarget.SetTarget(LogicSingleton<Logic_Player>.GO);
                }
                holderData.OnPlaying?.Invoke(PlayState.Running);
                nextRun = GetNextCDTime();
            }
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
        }
        holderData.OnPlaying?.Invoke(PlayState.End);
    }
}
