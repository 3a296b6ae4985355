/*
 * Buff for a held unit that has been caught. It closes player input, ends any rush and jump, plays
 * the serious-hit animation if the unit isn't dead, shakes the camera and awaits the game lag. It
 * then loops on each time update until the end time or until ResumeCommand turns false. On each
 * cooldown tick it raises Running, and it frees input once half the Duration has passed since
 * BeginTime.
 */
using BehaviorDesigner.Runtime.Tasks;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerBeCatchedBuff", menuName = "GameMain/Buff/PlayerBeCatchedBuff", order = 1)]
public class PlayerBeCatchedBuff : BuffData
{
    public GARMERO.CameraShakeData cameraShakeData;

    public override async UniTask BeginBuff(HolderData holderData)
    {
        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Close);
        holderData.Holder.TryGetInterfaceRunAction<IRushAble>(rushover);
        holderData.Holder.TryGetInterfaceRunAction<IJumpAble>(closeJump);
        // Start is raised only when this call returns true; the animation plays only for a unit
        // that is not dead.
        if (holderData.Holder.TryGetInterfaceRunAction<IDieAble>(able =>
            {
                if (!able.IsDie)
                {
                    holderData.Holder.TryGetInterfaceRunAction<IPlayAnimation>(itgPlayAnim);
                }
            })
           )
        {
            holderData.OnPlaying?.Invoke(PlayState.Start);
        }

        LogicSingleton<Logic_Camera>.Instance.ShakeCamera(cameraShakeData);
        await GameEntry.ComboManager.LagGame(ComboManager.LagType.PlayerGetAttack);
        bool isLag = false;
        float nextRun = GetNextCDTime();
        float overTime = GetOverTime();
        // Ends on timeout or when ResumeCommand turns false; PlayState.End is still invoked on
        // either path, and input not yet freed is freed on every path, cancellation included.
        try
        {
            while (Time.time < overTime && holderData.ResumeCommand)
            {
                if (Time.time > nextRun)
                {
                    holderData.OnPlaying?.Invoke(PlayState.Running);
                    // Example: Duration 2 and 1.2 seconds since BeginTime give 0.6, so input is
                    // freed once here; isLag stops it repeating and tells the finally block it's
                    // done.
                    if ((Time.time - holderData.BeginTime) / Duration >= 0.5f && !isLag)
                    {
                        isLag = true;
                        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Free);
                    }

                    nextRun = GetNextCDTime();
                }

                await UniTask.Yield(PlayerLoopTiming.TimeUpdate, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
            }
        }
        finally
        {
            if (!isLag)
            {
                GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Free);
            }
        }

        holderData.OnPlaying?.Invoke(PlayState.End);
    }

    private System.Action<IRushAble> rushover = (rush =>
    {
        rush.RushOver();
    });

    private System.Action<IJumpAble> closeJump = (jump =>
    {
        jump.CancelJump();
    });

    private System.Action<IPlayAnimation> itgPlayAnim = (anim =>
        {
            anim.PlayAnimation("top_get_serious_attack");
        }
    );
}
