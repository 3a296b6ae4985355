/*
 * Exercises the item systems in a built scene: picking up ground items with E, cycling weapons
 * with Q, saving and reloading inventories, planting a sun flower, collecting sun, the storage
 * panel and treasure chests. Every test starts from DaveScene.Build and advances time with
 * DaveScene.Run, so assertions read state after whole simulated spans. Prefab makes dormant
 * templates, AddState grafts animator states onto a body, and Sun or SunOn build item assets whose
 * ground prefabs come from those templates. Press holds a key for one frame, then lets the
 * resulting state play out.
 */
using System.Collections.Generic;
using System.Linq;
using GARMERO;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Layer index for pickable items. Start turns it into the mask 1 &lt;&lt; 10 = 1024, so only
    /// layer 10 is searched for items, which is why PickUpPrefab and the treasure chest are put on
    /// it.
    /// </summary>
    const int ItemLayer = 10;

    // The scene with input open, an item layer and the player's "pick" state (State_Entity_Pick, picking as it ends).
    static GameObject Start()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        DaveScene.Set(CombatManager.Instance, "ItemLayerMask", (LayerMask)(1 << ItemLayer));
        // The pick state lasts 0.3 s on layer 0 and returns to "move". Press's default 0.6 s after
        // the key frame outlasts it, so a second press starts a fresh pick.
        AddState(DaveScene.Player, "pick", 0, 0.3f, "move", new State_Entity_Pick { isExitInvokeEnd = true });
        return DaveScene.Player;
    }

    // A state on the body's controller (looping when back is null, else returning to back) and its animation entry.
    internal static void AddState(GameObject body, string name, int layer, float length, string back, params StateMachineBehaviour[] behaviours)
    {
        // Passing true also finds an Animator on an inactive child, so prefab bodies under an
        // inactive holder, as in the flower test, work too.
        var controller = body.GetComponentInChildren<Animator>(true).runtimeAnimatorController;
        // The loop flag is set only when no return state is given. A state with back gets a
        // transition to it instead: "flower" (0.3 s) returns to "flower_wait", which loops.
        controller.AddState(name, layer, length, back == null, behaviours);
        if (back != null)
        {
            controller.AddTransition(layer, name, back);
        }

        var data = body.GetComponent<UnitPlayAnimation>().animationData;
        // NeedAdd is staged first and then committed by AddToAnimationData, registering an
        // animation entry of the same name on this layer.
        data.NeedAdd = new SavedAnimation(name, layer, 0);
        data.AddToAnimationData();
    }

    // A prefab that never runs (inactive holder); its copies wake like the scene's.
    internal static GameObject Prefab(string name, int layer, params System.Type[] components)
    {
        // Each call makes its own inactive holder, so the new object's components don't wake
        // (Unity runs no Awake or Update under an inactive parent) while it serves as a template.
        var holder = new GameObject("TestPrefabs");
        holder.SetActive(false);
        // The layer is set on the object itself; the holder keeps the default layer.
        var go = new GameObject(name) { layer = layer };
        go.transform.SetParent(holder.transform, false);
        foreach (var type in components)
        {
            go.AddComponent(type);
        }

        return go;
    }

    static GameObject PickUpPrefab() => Prefab("PickUp", ItemLayer, typeof(GroundItem_PickAble), typeof(UnitPickedAble), typeof(BoxCollider));

    /// <summary>
    /// Holds the key for exactly one 1/60 s frame so it reads as a single press, then runs the
    /// given seconds so the triggered state finishes before the caller asserts.
    /// </summary>
    static void Press(KeyCode key, float seconds = 0.6f)
    {
        Input.SetKey(key, true);
        DaveScene.Run(1 / 60f);
        Input.SetKey(key, false);
        DaveScene.Run(seconds);
    }

    static ItemData Sun() => DaveScene.Asset<ItemData>("Item_Sun", ("ItemName", "Sun"), ("ItemType", ItemType.Consumables | ItemType.Sun),
        ("SunAmount", 25), ("GroundItemPrefab", PickUpPrefab()));

    /// <summary>
    /// The ActiveItemData in the right weapon slot. Tests compare it by reference with bag entries.
    /// </summary>
    static ActiveItemData Equipped(GameObject player) =>
        player.GetInterface<IWeaponSlots>().GetEquipmentByBodyPoint(BodyPointType.RightWeaponPos).GetActiveItemData();

    [Fact]
    public void PickInputTakesTheNearestItemAndSwitchInputEquipsTheNextWeapon()
    {
        var player = Start();
        var bag = RoleData.Player.BagItems.GetInventory;
        var first = Equipped(player);
        // The shotgun asset gets a pickup prefab so it can also be placed on the ground.
        DaveScene.Set(DaveScene.Shotgun, "GroundItemPrefab", PickUpPrefab());
        var at = player.transform.position;
        // The sun lies 0.2 right of the player and the gun 0.5, so the sun is the nearest item.
        var sun = Sun().CreateGroundItem(at + new Vector3(0.2f, 0, 0));
        var gun = DaveScene.Shotgun.CreateGroundItem(at + new Vector3(0.5f, 0, 0));

        // The first E takes only the sun: sun goes from 0 to 25 and the sun object goes inactive.
        // The gun stays, and the bag still holds just the starting weapon, since sun is credited
        // rather than stored.
        Press(KeyCode.E);
        Assert.Equal(25, RoleData.Player.GetSunData().Value);
        Assert.False(sun.activeInHierarchy);
        Assert.True(gun.activeInHierarchy);
        Assert.Single(bag.GetAllItem());

        // The second E puts the gun in the bag without equipping it.
        Press(KeyCode.E);
        Assert.False(gun.activeInHierarchy);
        var picked = bag.GetAllItem().Single(i => i != first);
        Assert.Same(first, Equipped(player));

        // Q equips the next bag weapon, and a second Q wraps back to the first because the bag
        // holds two.
        Press(KeyCode.Q);
        Assert.Same(picked, Equipped(player));
        Press(KeyCode.Q);
        Assert.Same(first, Equipped(player));
        // With nothing left in reach, E changes nothing and sun stays 25.
        Press(KeyCode.E);
        Assert.Equal(25, RoleData.Player.GetSunData().Value);
    }

    // A second weapon with its own id, on the shotgun's prefab and weapon data.
    static ItemWeapon Pistol() => DaveScene.Asset<ItemWeapon>("Item_Pistol", ("ID", 7), ("ItemName", "Pistol"),
        ("ItemType", ItemType.Equipment | ItemType.Weapon), ("BodyPointPart", BodyPointType.RightWeaponPos),
        ("LogicPrefab", DaveScene.Shotgun.LogicPrefab), ("WeaponData", DaveScene.Shotgun.WeaponData));

    /// <summary>
    /// Snapshot of what a save must keep, as bag names | equipped names | storage names | sun |
    /// coins. The shotgun, a received pistol, a stored pistol, 30 sun and 7 coins give
    /// "ShotGun,Pistol|ShotGun|Pistol|30|7".
    /// </summary>
    static string Kept()
    {
        static string Names(IEnumerable<ActiveItemData> items) => string.Join(",", items.Select(i => i.ItemData.ItemName));
        var role = RoleData.Player;
        return $"{Names(role.BagItems.GetInventory.GetAllItem())}|{Names(role.EquipItems.GetInventory.GetAllItem())}|" +
               $"{Names(role.GetStorages())}|{role.GetSunData().Value}|{role.GetCoinData().Value}";
    }

    [Fact]
    public void QuitSavesAndAStartFromTheSaveKeepsEachItemOnce()
    {
        var player = Start();
        // Receiving puts one pistol in the bag, and AddStoragesItem puts a second in storage. The
        // same asset therefore sits in two places, and each must come back exactly once.
        player.GetInterface<IReceive<ActiveItemData>>().Receive(Pistol().CreateActiveItemData());
        RoleData.Player.AddStoragesItem(Pistol().CreateActiveItemData());
        RoleData.Player.GetSunData().Value = 30;
        RoleData.Player.GetCoinData().Value = 7;
        var saved = Kept();
        Assert.Equal("ShotGun,Pistol|ShotGun|Pistol|30|7", saved);

        // Unity carries out Destroy at the end of the frame, so one 1/60 s frame passes before the
        // rebuild.
        Object.Destroy(DaveScene.Entry.gameObject);
        DaveScene.Run(1 / 60f);
        DaveScene.Build(debug: false, fromSave: true);
        Pistol();
        DaveScene.Run(2.5f);
        // An identical snapshot after loading means no item was lost or doubled.
        Assert.Equal(saved, Kept());
        var bag = RoleData.Player.BagItems.GetInventory;
        // Slot 0 holds the shotgun asset itself and is equipped. Two Q presses cycle to slot 1 and
        // back.
        Assert.Same(DaveScene.Shotgun, bag.GetItem(0).ItemData);
        Assert.Same(bag.GetItem(0), Equipped(DaveScene.Player));
        Press(KeyCode.Q);
        Assert.Same(bag.GetItem(1), Equipped(DaveScene.Player));
        Press(KeyCode.Q);
        Assert.Same(bag.GetItem(0), Equipped(DaveScene.Player));
    }

    static readonly AudioClip SunClip = new("sun", 0.5f);

    /// <summary>
    /// The ground prefab sits on layer 0, outside ItemLayer. The given field pairs, such as
    /// ("waitTime", 0.5f), are set on the ground component after its sound. A negative amount such
    /// as -10 makes a cost.
    /// </summary>
    static ItemData SunOn(System.Type ground, int amount, params (string, object)[] fields)
    {
        var prefab = Prefab(ground.Name, 0, ground, typeof(GroundItem_PickAble), typeof(UnitSortingOrderSet), typeof(SpriteRenderer));
        DaveScene.Set(prefab.GetComponent(ground), "SunSound", DaveScene.Asset<SoundDataNormal>("SunSound", ("Clip", SunClip)));
        foreach (var (field, value) in fields)
        {
            DaveScene.Set(prefab.GetComponent(ground), field, value);
        }

        return DaveScene.Asset<ItemData>(ground.Name, ("ItemName", "Sun"), ("ItemType", ItemType.Consumables | ItemType.Sun),
            ("SunAmount", amount), ("GroundItemPrefab", prefab));
    }

    [Fact]
    public void FlowerInputPlantsASunFlowerWhoseSunIsCollected()
    {
        DaveScene.Build(debug: false);
        var body = DaveScene.PlayerItem.LogicPrefab;
        body.AddComponent<UnitFlowerSlot>();
        // flower_wait loops for 1 s on layer 2 and orders "flower", which plays 0.3 s and returns
        // to flower_wait.
        AddState(body, "flower_wait", 2, 1, null, new State_Player_OrderFlower { animationName = "flower" });
        AddState(body, "flower", 2, 0.3f, "flower_wait", new State_Player_UseFlower());
        RoleData.Player.AddSkill(PlayerSkill.Flower);
        RoleData.Player.AddSkill(PlayerSkill.SunHand);
        RoleData.Player.GetSunData().Value = 50;

        // The flower template spawns from a SpawnPos one unit above it, at an interval of 1 to 1
        // s, dropping 25-sun items that wait 0.5 s.
        var flowerBody = Prefab("SunFlower", 0, typeof(Logic_SunFlower));
        var spawnPos = new GameObject("SpawnPos");
        spawnPos.transform.SetParent(flowerBody.transform, false);
        spawnPos.transform.localPosition = Vector3.up;
        new GameObject("Render").AddComponent<Spine.Unity.SkeletonAnimation>().transform.SetParent(flowerBody.transform, false);
        var flower = flowerBody.GetComponent<Logic_SunFlower>();
        flower.SpawnPos = spawnPos.transform;
        flower.SpawnIntervel = new Vector2(1, 1);
        flower.SpawnedItem = SunOn(typeof(GroundItem_Sun), 25, ("waitTime", 0.5f));
        // Planting spawns the flower's logic prefab and charges one CostSun item of -10, so 50 sun
        // becomes 40.
        var spawn = DaveScene.Asset<Attack_SpawnThing>("Attack_SpawnThing", ("SpawnType", LogicSpawner.SpawnType.Logic),
            ("SpawnThing", DaveScene.Asset<ItemData>("Item_SunFlower", ("ItemName", "SunFlower"), ("LogicPrefab", flowerBody))),
            ("CostSun", SunOn(typeof(GroundItem_CostSun), -10)), ("CostAmount", 1), ("HoldPoint", BodyPointType.HoldPoint));
        DaveScene.Set(spawn, "SelfData", spawn);
        // The pot reuses shotgun weapon components, plus a HoldPoint child matching the attack's
        // HoldPoint.
        var pot = Prefab("FlowerPot", 0, typeof(Logic_ShotGun_Weapon), typeof(UnitEquipMent), typeof(CombatInfo), typeof(UnitWeapon));
        new GameObject("HoldPoint").transform.SetParent(pot.transform, false);
        var potItem = DaveScene.Asset<ItemWeapon>("Item_FlowerPot", ("ItemName", "FlowerPot"), ("ItemType", ItemType.Equipment | ItemType.Flower),
            ("LogicPrefab", pot), ("WeaponData", DaveScene.Asset<UnitWeaponData>("PotWeapon", ("NeedAttacks", new AttackData[] { spawn }))));

        DaveScene.Run(2.5f);
        var player = DaveScene.Player;
        player.GetInterface<IReceive<ActiveItemData>>().Receive(potItem.CreateActiveItemData());
        Press(KeyCode.G, 0.1f);
        var planted = Object.FindObjectsOfType<Logic_SunFlower>();
        Assert.Single(planted);
        DaveScene.Run(1.6f);
        // After 1.6 s only the cost has landed: 50 - 10 = 40.
        Assert.Equal(40, RoleData.Player.GetSunData().Value);
        DaveScene.Run(4f);
        var sun = RoleData.Player.GetSunData().Value;
        // After four more seconds, any total of 40 + 25n with n of at least 1 passes, since the
        // number of suns collected depends on timing.
        Assert.True(sun > 40 && (sun - 40) % 25 == 0, $"sun {sun}");
    }

    [Theory]
    [InlineData(typeof(GroundItem_CostSun))]
    [InlineData(typeof(GroundItem_Sun_Boom))]
    public void SunIsCreditedOnlyWithinReachThenPooled(System.Type kind)
    {
        var player = Start();
        RoleData.Player.AddSkill(PlayerSkill.SunHand);
        // The sun 1 right of the player is within reach; the one 12 right is not.
        var near = SunOn(kind, 25).CreateGroundItem(player.transform.position + Vector3.right);
        var far = SunOn(kind, 100).CreateGroundItem(player.transform.position + Vector3.right * 12);
        DaveScene.Run(2f);
        // After 2 s the far sun has moved above y 1.
        Assert.True(far.transform.position.y > 1);
        DaveScene.Run(3f);
        Assert.Equal(25, RoleData.Player.GetSunData().Value);
        Assert.False(near.activeInHierarchy);
        DaveScene.Run(4f);
        // By 9 s the far sun is inactive too, yet its 100 was never added.
        Assert.False(far.activeInHierarchy);
        Assert.Equal(25, RoleData.Player.GetSunData().Value);
    }

    [Fact]
    public void StoragePanelMirrorsTheStorageAndTakesItemsOutOfTheBag()
    {
        Start();
        // The panel carries both UI_StorageItem and UI_BagItem, and its own RectTransform is the
        // container for item views.
        var panel = new GameObject("Storage", typeof(RectTransform), typeof(UI_StorageItem), typeof(UI_BagItem)).GetComponent<UI_StorageItem>();
        panel.Container = panel.GetComponent<RectTransform>();
        panel.UIItem = DaveScene.Asset<GARMERO.UI.UIData>("StorageItem", ("LogicPrefab",
            Prefab("ItemUI", 5, typeof(RectTransform), typeof(Logic), typeof(GARMERO.Item.DragSystem.UI_InWorld_ClickAble))));
        var stored = DaveScene.Shotgun.CreateActiveItemData();
        RoleData.Player.AddStoragesItem(stored);
        // The storage holds only the shotgun copy, so ShowItems yields exactly one view wrapping
        // that same ActiveItemData.
        panel.ShowItems();
        var shown = panel.GetAllItem(_ => true);
        Assert.Same(stored, Assert.Single(shown).GetActiveItemData());

        var loose = DaveScene.Shotgun.CreateActiveItemData();
        RoleData.Player.BagItems.GetInventory.AddItem(loose);
        var dragged = panel.UIItem.SpawnUI(null, loose, null);
        // Adding the spawned view moves its data from the bag to storage and reparents the view
        // under Container.
        Assert.True(panel.AddItem(dragged));
        Assert.Contains(loose, RoleData.Player.GetStorages());
        Assert.DoesNotContain(loose, RoleData.Player.BagItems.GetInventory.GetAllItem());
        Assert.Same(panel.Container, dragged.transform.parent);
        panel.HideItems();
        Assert.False(shown[0].activeSelf || dragged.activeSelf);

        var bag = DaveScene.Player.GetInterface<IItemBag>();
        var first = bag.GetItemByIndex(0);
        Assert.Same(first, bag.RemoveByIndex(0));
        Assert.DoesNotContain(first, bag.GetAllItem());
        // Once the first item is removed, a second call at index 0 returns null.
        Assert.Null(bag.RemoveByIndex(0));
    }

    [Fact]
    public void TreasureTouchedByThePlayerPlaysItsAwardAndSoundThenGrantsItsSkill()
    {
        var player = Start();
        // The chest is a trigger on the item layer whose TriggerObj reacts only to the player's
        // layer.
        var chest = Prefab("Treasure", ItemLayer, typeof(GroundItem_Treasure), typeof(Animator), typeof(BoxCollider), typeof(TriggerObj));
        new GameObject("Render").AddComponent<SpriteRenderer>().transform.SetParent(chest.transform, false);
        chest.GetComponent<BoxCollider>().isTrigger = true;
        chest.GetComponent<TriggerObj>().LayerMask = 1 << DaveScene.PlayerLayer;
        var fx = Prefab("AwardFx", 0);
        new GameObject("Text").AddComponent<TMPro.TextMeshPro>().transform.SetParent(fx.transform, false);
        new GameObject("ItemSprite").AddComponent<SpriteRenderer>().transform.SetParent(fx.transform, false);
        var clip = new AudioClip("award", 1);
        var treasure = DaveScene.Asset<Item_Treasure>("Item_Treasure", ("ItemName", "Treasure"), ("GroundItemPrefab", chest), ("PlayerSkill", PlayerSkill.Flower),
            ("Award_FX", DaveScene.Asset<Fx_Award_D>("Fx_Award", ("FxPrefab", fx), ("ItemData", DaveScene.Shotgun))),
            ("Award_Sound", DaveScene.Asset<SoundDataNormal>("AwardSound", ("Clip", clip))));

        // At 3 to the right the chest is out of reach, so after 0.2 s it is still there.
        var ground = treasure.CreateGroundItem(player.transform.position + Vector3.right * 3);
        DaveScene.Run(0.2f);
        Assert.True(ground.activeInHierarchy);
        ground.transform.position = player.transform.position;
        DaveScene.Run(0.2f);
        Assert.False(ground.activeInHierarchy);
        var shown = Object.FindObjectsOfType<TMPro.TextMeshPro>().Single(t => t.transform.parent.name.StartsWith("AwardFx"));
        Assert.Contains("ShotGun", shown.text);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip == clip);
        // The skill comes later than the effect: it is absent right after touching and present 3 s
        // on.
        Assert.False(RoleData.Player.ContainSkill(PlayerSkill.Flower));
        DaveScene.Run(3f);
        Assert.True(RoleData.Player.ContainSkill(PlayerSkill.Flower));
    }
}
