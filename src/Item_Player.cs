/*
 * Player item whose created object walks in on its own. It is placed at the current DaveLevel's
 * spawn position, with movement and player input turned off. For two seconds, each update orders a
 * rightward move at AutoMoveSpeed while keeping input closed. When the two seconds end, direction
 * is cleared and both movement and input return.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
using GARMERO.Item;
[CreateAssetMenu(fileName = "Item_Player", menuName = "GARMEROFrame/Entity/Item_Player", order = 1)]
public class Item_Player : SingleItemData
{
    public float AutoMoveSpeed = 0.2f;
    public override GameObject FindDeleteCreateGo()
    {
        var player = base.FindDeleteCreateGo();
        PlayerAutoMove(player);
        return player;
    }


    private void PlayerAutoMove(GameObject player)
    {
        player.GetInterface<IWalkAble>().SetDirection(Vector3.right);
        player.GetInterface<IWalkAble>().DisableMovement();
        ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.Close);
        // The cast needs the current level to be a DaveLevel.
        var begin = (LevelManager.Instance.NowLevel as DaveLevel).PlayerSpawnPos;

        player.transform.position = begin;
        TimeLineManager.AddTimingAction(2, () =>
        {
            player.GetInterface<IWalkAble>().SetDirection(Vector3.zero);
            player.GetInterface<IWalkAble>().EnableMovement();
            ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.Open);
        }, updateAction: (_) =>
        {
            player.GetInterface<IWalkAble>().SetDirection(Vector3.right * AutoMoveSpeed);
            player.GetInterface<IWalkAble>().OrderMove();
            ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.Close);
        });
    }
}
