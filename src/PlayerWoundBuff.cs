/*
 * Hurt buff that closes player input, ends any rush and jump, plays the hit animation and raises
 * Start, then frees input after Duration seconds.
 */
using BehaviorDesigner.Runtime.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "PlayerWoundBuff", menuName = "GameMain/Buff/PlayerWoundBuff", order = 1)]
public class PlayerWoundBuff : BuffData
{
    public override async UniTask BeginBuff(HolderData holderData)
    {
        // Input is closed before the interface actions run and is freed only at the end, so the
        // player can't act during the hit.
        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Close);
        
        holderData.Holder.TryGetInterfaceRunAction<IRushAble>(rushover);
        holderData.Holder.TryGetInterfaceRunAction<IJumpAble>(cancelJump);
        holderData.Holder.TryGetInterfaceRunAction<IPlayAnimation>(itgPlayAnim);
        holderData.OnPlaying?.Invoke(PlayState.Start);
        // This wait takes no cancellation token, so input stays closed for the full Duration.
        await UniTask.WaitForSeconds(Duration);
        GameEntry.InputManager.SetPlayerInputEnable(ControllerState.Free);
    }

    private System.Action<IRushAble> rushover = (rush =>
    {
        rush.RushOver();
    });
    
    private System.Action<IJumpAble> cancelJump = (jump =>
    {
        jump.CancelJump();
    });
    
    private System.Action<IPlayAnimation> itgPlayAnim = (anim =>
    {
        anim.PlayAnimation("top_getattack");
    });
}
