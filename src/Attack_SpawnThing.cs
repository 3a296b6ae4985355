/*
 * Skill attack that drops CostAmount copies of the CostSun item at the holder's position. It then
 * spawns SpawnThing at the hold point, as a ground item or a logic object depending on SpawnType.
 * UseFlower is the IFlowerSkill entry point and just runs AttackStart.
 */
using GARMERO.Item;
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "Attack_SpawnThing", menuName = "GameMain/Weapon/Attack/" + nameof(Attack_SpawnThing), order = 1)]
public class Attack_SpawnThing : AttackData<Attack_SpawnThing>, IFlowerSkill
{
    public LogicSpawner.SpawnType SpawnType;
    public ItemData SpawnThing;
    public ItemData CostSun;
    public int CostAmount = 1;
    public override void AttackStart()
    {
        base.AttackStart();
        for (int i = 0; i < SelfData.CostAmount; i++)
        {
            SelfData.CostSun.CreateGroundItem(holder.transform.position);
        }
        // Any SpawnType other than GroundItem goes to CreateLogicGo.
        if (SelfData.SpawnType == LogicSpawner.SpawnType.GroundItem)
        {
            SelfData.SpawnThing.CreateGroundItem(HoldPointTra.position);
        }
        else
        {
            SelfData.SpawnThing.CreateLogicGo(HoldPointTra.position);
        }
    }

    public void UseFlower()
    {
        AttackStart();
    }
}
