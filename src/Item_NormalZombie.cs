/*
 * Zombie item data that sets up its logic object when that object is shown. It picks one random
 * move data and one random AI state machine, each only when its array is non-empty, and hooks the
 * drop routine to the object's death event. On death it spawns each drop item, then SunAmount sun
 * items, at the hit point.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item_NormalZombie", menuName = "GameMain/Zombie/Item_NormalZombie", order = 1)]
public class Item_NormalZombie : ItemZombie
{
    public UnitMoveData[] MoveDatas;
    public UnitAiStateMachineData[] AiStateMachine;
    public GARMERO.Item.ItemData SunData;
    public int SunAmount;
    public GARMERO.Item.ItemData[] DropItem;

    public override void OnLogicShow(GameObject willspawnLogic)
    {
        base.OnLogicShow(willspawnLogic);
        if(MoveDatas is { Length: > 0 })
        {
            willspawnLogic.GetComponent_C<UnitWalkEnemy>().ResetData(MoveDatas[Random.Range(0, MoveDatas.Length)]);
        }

        if (AiStateMachine is {Length: > 0})
        {
            willspawnLogic.GetComponent_C<UnitAiStateMachine>().ResetData(AiStateMachine[Random.Range(0, AiStateMachine.Length)].EntryBehaviors);
        }

        if (willspawnLogic.TryGetInterface<IDieAble>(out IDieAble dieAble))
        {
            dieAble.OnDie += DropThing;
        }
    }

    private void DropThing(DamageInfo damageInfo)
    {
        if (DropItem != null)
        {
            foreach (var item in DropItem)
            {
                item.CreateGroundItem(damageInfo.hitpoint);
            }
        }

        // A SunAmount of zero or less spawns no sun.
        for (int i = 0; i < SunAmount; i++)
        {
            SunData.CreateGroundItem(damageInfo.hitpoint);
        }
       
    }
}
