/*
 * Closes player input for the buff's Duration, ending any rush or jump on the holder first, and
 * reopens input afterwards.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "CantInputBuff", menuName = "GameMain/Buff/" + nameof(CantInputBuff), order = 1)]
public class CantInputBuff : BuffData
{
    public override async UniTask BeginBuff(HolderData holderData)
    {
        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Close, 1);
        // Each action runs only if the holder has that interface.
        holderData.Holder.TryGetInterfaceRunAction<IRushAble>(
            (rushAble) => { rushAble.RushOver(); }
            );
        holderData.Holder.TryGetInterfaceRunAction<IJumpAble>(
            (jumpAble) => { jumpAble.CancelJump(); }
            );
        holderData.OnPlaying?.Invoke(PlayState.Start);
        // Elapsed time is checked only after each Interval delay. With Duration 2 and Interval
        // 0.5, Running fires at about 0, 0.5, 1 and 1.5 before input reopens.
        while (Time.time - holderData.BeginTime < Duration && holderData.ResumeCommand)
        {
            holderData.OnPlaying?.Invoke(PlayState.Running);
            await UniTask.Delay(System.TimeSpan.FromSeconds(Interval), false, PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
        }
        holderData.OnPlaying?.Invoke(PlayState.End);
        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Free, 1);
    }
}
