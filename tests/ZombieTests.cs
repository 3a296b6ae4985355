/*
 * Checks zombie logic variants against the scene. Each test builds a zombie item with
 * ZombieScene's helpers, sometimes swaps in another logic or adds move units, and edits prefab
 * fields before spawning. It then advances time and checks movement, gear slots, animation flags
 * and drops. Positions are worked from the helper's walking speed of 2 and the other speeds set
 * here. Drops are counted as "(Clone)" copies of Marker prefabs.
 */
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using Xunit;
using static ZombieScene;

public class ZombieTests
{
    [Fact]
    public void ShownZombieTakesItsDataAndGearAndDropsItemsAndSunOnDeath()
    {
        Build();
        var hat = Hat();
        // One hat, plus a tree whose empty Sequence gives the AI state machine an entry behaviour
        // to report.
        var item = Zombie<Logic_NormalZombie>(new ItemData[] { hat }, new Task[] { new Sequence() });
        // Death drops are two Sun items and one Key, each with its own Marker ground prefab so
        // Count can tell them apart.
        DaveScene.Set(item, "SunData", DaveScene.Asset<ItemData>("Sun", ("GroundItemPrefab", Marker("SunDrop"))));
        DaveScene.Set(item, "SunAmount", 2);
        DaveScene.Set(item, "DropItem", new[] { DaveScene.Asset<ItemData>("Key", ("GroundItemPrefab", Marker("KeyDrop"))) });

        var zombie = item.CreateLogicGo(new Vector3(3, 0, 0));
        // Spawning must pass the item's move data, its first entry tree and the hat into the live
        // zombie by reference.
        Assert.Same(item.MoveDatas[0], zombie.GetComponent<UnitWalkEnemy>().unitMoveData);
        Assert.Same(item.AiStateMachine[0].EntryBehaviors[0], zombie.GetComponent<UnitAiStateMachine>().GetBehaviorTree().ExternalBehavior);
        Assert.Same(hat, zombie.GetInterface<IArmorSlots>().GetEquipmentByBodyPoint(BodyPointType.Head).GetActiveItemData().ItemData);

        // Kill deals 10000 damage from no source. One tick later, 2 sun drops and 1 key drop must
        // exist.
        Kill(zombie);
        DaveScene.Run(0.1f);
        Assert.Equal((2, 1), (Count("SunDrop"), Count("KeyDrop")));
    }

    [Fact]
    public void GearlessZombieStopsOnDeath()
    {
        Build();
        // There are no trees, so only the direction set below could move the zombie. At speed 2 it
        // would reach x = 4 in 0.5 s, but after death it stays at 3.
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[0]).CreateLogicGo(new Vector3(3, 0, 0));
        zombie.GetComponent<UnitWalkEnemy>().SetDirection(Vector3.right);
        Kill(zombie);
        DaveScene.Run(0.5f);
        Assert.Equal(3f, zombie.transform.position.x, 2);
    }

    [Fact]
    public void PaperZombieTurnsAngryOnceWhenItsArmourIsLost()
    {
        Build();
        // Two armour pieces: the hat on the head and a Vest moved to the armour point.
        var item = Zombie<Logic_PaperZombie>(new ItemData[] { Hat(), Hat("Vest").With(BodyPointType.ArmorPoint) });
        var paper = item.LogicPrefab.GetComponent<Logic_PaperZombie>();
        // The speed-4 move data and an inactive EyeLine child are set on the prefab before
        // spawning, so the spawned copy carries them.
        paper.ChangeMoveData = DaveScene.Asset<UnitMoveData>("AngryMove", ("MaxMoveSpeed", 4f));
        paper.EyeLine = new GameObject("EyeLine");
        paper.EyeLine.transform.SetParent(paper.transform, false);
        paper.EyeLine.SetActive(false);
        var zombie = item.CreateLogicGo(new Vector3(3, 0, 0));
        var (walk, armour) = (zombie.GetComponent<UnitWalkEnemy>(), zombie.GetInterface<IArmorSlots>());
        walk.SetDirection(Vector3.right);
        DaveScene.Run(0.5f);
        // Speed 2 for 0.5 s takes the zombie from x = 3 to 4.
        Assert.Equal(4f, zombie.transform.position.x, 2);

        // Losing the head armour halts the zombie: it does not move for 1.2 s and shows no eye
        // line. By 1.5 s the eye line shows and walking uses the speed-4 data.
        armour.GetEquipmentByBodyPoint(BodyPointType.Head).ToolEquipment().UnEquip();
        DaveScene.Run(1.2f);
        Assert.Equal(4f, zombie.transform.position.x, 2);
        Assert.False(zombie.transform.Find("EyeLine").gameObject.activeSelf);
        DaveScene.Run(0.3f);
        Assert.True(zombie.transform.Find("EyeLine").gameObject.activeSelf);
        Assert.Same(paper.ChangeMoveData, walk.unitMoveData);

        // Losing the second piece does not halt it again; it keeps going at speed 4 and covers 2
        // units in 0.5 s.
        armour.GetEquipmentByBodyPoint(BodyPointType.ArmorPoint).ToolEquipment().UnEquip();
        var x = zombie.transform.position.x;
        DaveScene.Run(0.5f);
        Assert.Equal(x + 2, zombie.transform.position.x, 2);
    }

    [Fact]
    public void BalloonZombieFliesUntilItsBalloonGoes()
    {
        Build();
        // A balloon armour with no health sits on the head, and the zombie gets UnitFly with the
        // speed-2 move data.
        var balloon = Gear<ItemArmor, Logic_Ballon_Armor>("Balloon", ItemType.Armor, BodyPointType.Head);
        var item = Zombie<Logic_BallonZombie>(new ItemData[] { balloon }, null, typeof(UnitFly));
        DaveScene.Set(item.LogicPrefab.GetComponent<UnitFly>(), "_moveData", item.MoveDatas[0]);
        var zombie = item.CreateLogicGo(new Vector3(3, 0, 0));
        zombie.GetInterface<IFlyAble>().SetDirection(Vector3.up);
        DaveScene.Run(0.5f);
        // Flying up at speed 2 for 0.5 s reaches y = 1; after the balloon is unequipped, y stays
        // at 1.
        Assert.Equal(1f, zombie.transform.position.y, 2);

        zombie.GetInterface<IArmorSlots>().GetEquipmentByBodyPoint(BodyPointType.Head).ToolEquipment().UnEquip();
        DaveScene.Run(0.5f);
        Assert.Equal(1f, zombie.transform.position.y, 2);
    }

    [Fact]
    public void DolphinZombieSwimsInsteadOfWalkingAndBack()
    {
        Build();
        var item = Zombie<Logic_HaiTunZombie>(new ItemData[0], null, typeof(UnitSwim));
        // Swimming runs at speed 1 while walking stays at 2. A "swim" entry is added to the
        // animation data so the Animator flag can be read.
        item.LogicPrefab.GetComponent<UnitSwim>().unitMoveData = DaveScene.Asset<UnitMoveData>("SwimMove", ("MaxMoveSpeed", 1f));
        var animation = item.LogicPrefab.GetComponent<UnitPlayAnimation>().animationData;
        animation.NeedAdd = new SavedAnimation("swim");
        animation.AddToAnimationData();
        var zombie = item.CreateLogicGo(new Vector3(0, 0, 0));
        var dolphin = zombie.GetComponent<Logic_HaiTunZombie>();
        // Every IMovement gets direction right, so whichever mode is open moves the zombie.
        foreach (var move in zombie.GetInterfaces<IMovement>()) move.SetDirection(Vector3.right);

        dolphin.OpenSwim();
        // Swimming at speed 1 for 1 s gives x = 1. After CloseSwim, walking at speed 2 for 1 s
        // gives x = 3.
        DaveScene.Run(1f);
        Assert.Equal(1f, zombie.transform.position.x, 2);
        Assert.True(zombie.GetComponentInChildren<Animator>().GetBool("swim"));
        dolphin.CloseSwim();
        DaveScene.Run(1f);
        Assert.Equal(3f, zombie.transform.position.x, 2);
        Assert.False(zombie.GetComponentInChildren<Animator>().GetBool("swim"));
    }

    [Fact]
    public void GearThatDiesIsTakenOffWithItsEffectsAndDeathDropsOnlyWholeGear()
    {
        Build();
        // The hat has 50 health and UnitUnEquipChangeMove with the "walk" animation. The vest has
        // 50 health and the boots have none.
        var hat = Hat("Hat", 50, typeof(UnitUnEquipChangeMove));
        hat.LogicPrefab.GetComponent<UnitUnEquipChangeMove>().animationName = "walk";
        var item = Zombie<Logic_NormalZombie>(new ItemData[] { hat, Hat("Vest", 50).With(BodyPointType.ArmorPoint),
            Hat("Boots").With(BodyPointType.Bottom) });
        var zombie = item.CreateLogicGo(new Vector3(0, 0, 0));
        var (walk, armour) = (zombie.GetComponent<UnitWalkEnemy>(), zombie.GetInterface<IArmorSlots>());
        var hatGo = armour.GetEquipmentByBodyPoint(BodyPointType.Head);
        // Movement is disabled before the hat dies, yet the zombie then covers 2 units in 1 s,
        // which the test expects from the hat's unequip effect.
        walk.DisableMovement();
        walk.SetDirection(Vector3.right);

        // Killing the hat empties the head slot and keeps the hat out of the bag at once. The
        // hat's object stays active past 1 s and is inactive by 2.1 s.
        Kill(hatGo);
        Assert.Null(armour.GetEquipmentByBodyPoint(BodyPointType.Head));
        Assert.DoesNotContain(zombie.GetComponent<UnitBag>().GetAllItem(), d => d?.ItemData == hat);
        DaveScene.Run(1f);
        Assert.Equal(2f, zombie.transform.position.x, 2);
        Assert.True(hatGo.activeInHierarchy);
        DaveScene.Run(1.1f);
        Assert.False(hatGo.activeInHierarchy);

        var vest = armour.GetEquipmentByBodyPoint(BodyPointType.ArmorPoint);
        // The vest takes only 10 of its 50 health. After the zombie dies, the untouched boots drop
        // but the damaged vest does not, and every armour slot is emptied.
        Kill(vest, 10);
        Kill(zombie);
        DaveScene.Run(2.1f);
        Assert.Equal((0, 1, 0), (Count("VestGround"), Count("BootsGround"), armour.GetAllItem().Length));
        Assert.False(vest.activeInHierarchy);
    }
}
