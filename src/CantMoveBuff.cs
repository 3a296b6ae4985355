/*
 * Disables the holder's walking for Duration seconds from holderData.BeginTime, sends Running
 * every Interval seconds, then re-enables walking. The loop also stops when ResumeCommand turns
 * false.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "CantMoveBuff", menuName = "GameMain/Buff/" + nameof(CantMoveBuff), order = 1)]
public class CantMoveBuff : BuffData
{
        public override async UniTask BeginBuff(HolderData holderData)
    {
        holderData.Holder.GetInterface<IWalkAble>().DisableMovement();
        holderData.OnPlaying?.Invoke(PlayState.Start);
        while (Time.time - holderData.BeginTime < Duration && holderData.ResumeCommand)
        {
            holderData.OnPlaying?.Invoke(PlayState.Running);
            // The delay runs in scaled time, so a pause stretches the buff.
            await UniTask.Delay(System.TimeSpan.FromSeconds(Interval), false, PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
        }
        holderData.OnPlaying?.Invoke(PlayState.End);
        holderData.Holder.GetInterface<IWalkAble> ().EnableMovement();
    }
}
