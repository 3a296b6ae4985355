/*
 * Buff asset for player death, holding a death sound and actions to end a rush, disable movement
 * and play the die animation; BeginBuff completes without steps.
 */
using BehaviorDesigner.Runtime.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "PlayerDieBuff", menuName = "GameMain/Buff/PlayerDieBuff", order = 1)]
public class PlayerDieBuff : BuffData
{
    public SoundDataNormal DieMusic;

    public override async UniTask BeginBuff(HolderData holderData)
    {
    }

    private System.Action<IRushAble> rushover = (rush =>
    {
        rush.RushOver();
    });

    private System.Action<IWalkAble> closemove = (move =>
    {
        move.DisableMovement();
    });

    private System.Action<IPlayAnimation> iplayAnim = (anim =>
    {
        anim.PlayAnimation("die");
    });
}
