using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Zombie pieces the scene does not hold: the scene's zombie body with another logic and gear units, gear and drops.
/// </summary>
static class ZombieScene
{
    /// <summary>
    /// The first scene, run until its level is entered.
    /// </summary>
    public static void Build()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
    }

    static Transform Holder()
    {
        var holder = new GameObject("ZombiePrefabs");
        holder.SetActive(false);
        return holder.transform;
    }

    /// <summary>
    /// A zombie item: the scene's body with TLogic, a bag, slots, the receiver, the unequip rule, a "Mid" point,
    /// the given units and gear, walking at speed 2 and running the given trees (none by default), each restarted when it ends.
    /// </summary>
    public static Item_NormalZombie Zombie<TLogic>(ItemData[] gear, Task[] trees = null, params Type[] units) where TLogic : Logic_Zombie
    {
        var go = Object.Instantiate(DaveScene.ZombieItem.LogicPrefab, Holder());
        Object.DestroyImmediate(go.GetComponent<Logic_NormalZombie>());
        go.AddComponent<TLogic>().ZombieData = DaveScene.Asset<Logic_Zombie_D>("ZombieGear", ("DefaultEquipMent", gear));
        foreach (var type in new[] { typeof(UnitBag), typeof(UnitWeaponSlots), typeof(UnitArmorSlots), typeof(UnitZombieReceiveItem),
                     typeof(ZombieEquipmentUnEquipRule) })
        {
            go.AddComponent(type);
        }
        Array.ForEach(units, t => go.AddComponent(t));
        DaveScene.Set(go.GetComponent<UnitBag>(), "slotCount", 4);
        new GameObject(BodyPointType.Mid.ToString()).transform.SetParent(go.transform, false);
        var entries = Array.ConvertAll(trees ?? new Task[0], t => DaveScene.Asset<ExternalBehavior>("Tree", ("Root", t)));
        Array.ForEach(entries, _ => go.AddComponent<BehaviorTree>().RestartWhenComplete = true);
        var ai = DaveScene.Asset<UnitAiStateMachineData>("AI", ("EntryBehaviors", entries));
        return DaveScene.Asset<Item_NormalZombie>("Zombie", ("ItemName", "Zombie"), ("LogicPrefab", go), ("AiStateMachine", new[] { ai }),
            ("MoveDatas", new[] { DaveScene.Asset<UnitMoveData>("Move", ("MaxMoveSpeed", 2f)) }));
    }

    /// <summary>
    /// Equipment of type T on the given body point: a TLogic that can be equipped, with health when maxHealth > 0.
    /// </summary>
    public static T Gear<T, TLogic>(string name, ItemType kind, BodyPointType part, int maxHealth = 0, params Type[] units)
        where T : ItemEquipment where TLogic : Logic
    {
        var go = Marker(name, typeof(TLogic), typeof(UnitEquipMent));
        if (maxHealth > 0)
        {
            DaveScene.Set(go.AddComponent<UnitBattleHealth>(), "maxHealth", maxHealth);
        }
        Array.ForEach(units, t => go.AddComponent(t));
        return DaveScene.Asset<T>(name, ("ItemName", name), ("ItemType", ItemType.Equipment | kind), ("BodyPointPart", part),
            ("LogicPrefab", go), ("GroundItemPrefab", Marker(name + "Ground")), ("DropChance", 1f));
    }

    public static ItemArmor Hat(string name = "Hat", int maxHealth = 0, params Type[] units) =>
        Gear<ItemArmor, Logic_IronHat_Armor>(name, ItemType.Armor, BodyPointType.Head, maxHealth, units);

    public static T With<T>(this T gear, BodyPointType part) where T : ItemEquipment => DaveScene.Set(gear, "BodyPointPart", part);

    /// <summary>
    /// A prefab that only shows itself, for drops; count the shown copies with Count.
    /// </summary>
    public static GameObject Marker(string name, params Type[] units)
    {
        var go = new GameObject(name);
        go.transform.SetParent(Holder(), false);
        foreach (var type in units.Length > 0 ? units : new[] { typeof(Logic) })
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static int Count(string name) => Array.FindAll(Object.FindObjectsOfType<Logic>(), l => l.name == name + "(Clone)").Length;

    public static void Kill(GameObject unit, int damage = 10000) =>
        unit.GetComponent<UnitBattleHealth>().DoDelta(DamageInfo.Create(null, unit, damage, unit.transform.position + Vector3.up, Vector3.zero, 0));
}
