/*
 * Exercises zombie behaviour-tree tasks end to end. Each test calls Build, assembles a zombie item
 * through ZombieScene.Zombie with task trees composed in code, spawns it with CreateLogicGo and
 * advances time with DaveScene.Run. It then checks the target, position, facing, buffs or spawned
 * triggers. Mouth and Look supply the melee weapon and the sight trigger the chase test needs, and
 * Target reads the current target through IHaveTarget. Build must come first in each test, because
 * Zombie copies its body from DaveScene.ZombieItem in the built scene.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using MessagePipe;
using UnityEngine;
using Xunit;
using static ZombieScene;

public class ZombieAITests
{
    /// <summary>
    /// Builds the zombie's only weapon, a right-hand weapon without health. Its data lists one
    /// melee attack, Bite, which may begin within 0.8 units and has a 1 s cooldown; the chase test
    /// expects the zombie to stop inside that reach.
    /// </summary>
    static ItemWeapon Mouth()
    {
        var mouth = Gear<ItemWeapon, Logic_ZombieEat_Weapon>("Mouth", ItemType.Weapon, BodyPointType.RightWeaponPos, 0, typeof(CombatInfo), typeof(UnitWeapon));
        var bite = DaveScene.Asset<Attack_MeleeCancleData>("Bite", ("AttackBeginDistance", 0.8f), ("AttackCD", 1f));
        return DaveScene.Set(mouth, "WeaponData", DaveScene.Asset<UnitWeaponData>("MouthData", ("NeedAttacks", new AttackData[] { bite })));
    }

    /// <summary>
    /// Sight trigger asset whose prefab is a trigger box 30 units along x and 4 along y and z, wide
    /// enough for the zombie spawned 4 units out to find the player in the chase test.
    /// </summary>
    static TriggerData Look()
    {
        var trigger = Marker("Look", typeof(BoxCollider), typeof(TriggerObj));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.GetComponent<BoxCollider>().size = new Vector3(30, 4, 4);
        return DaveScene.Asset<TriggerData>("LookTrigger", ("TriggerPrefab", trigger));
    }

    /// <summary>
    /// Reads the zombie's current target through IHaveTarget; the tests treat null as no target.
    /// </summary>
    static GameObject Target(GameObject zombie) => zombie.GetInterface<IHaveTarget>().GetTarget();

    [Fact]
    public void ZombieSeesThePlayerChasesHimIntoRangeAndAttacks()
    {
        Build();
        // The same shared distance, target and direction objects go to Combat, ChaseTarget and
        // Attack, so all three tasks see the same values.
        var (distance, target, direction) = (new SharedFloat(), new SharedGameObject(), new SharedVector3());
        var chase = new Parallel(new AI_Action_Combat { DistanceTarget = distance, InstanceTarget = target, DirectionTarget = direction },
            new Sequence(new AI_Action_ChaseTarget { DistanceTarget = distance, InstanceTarget = target, DirectionTarget = direction },
                new AI_Action_Attack { GameObjectTarget = target }));
        // Two trees, each on its own BehaviorTree that restarts when it completes: one looks for a
        // target, the other runs combat alongside the chase-then-attack sequence.
        var trees = new Task[] { new AI_Action_LookTarget { triggerData = Look() }, chase };
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[] { Mouth() }, trees).CreateLogicGo(new Vector3(4, 0, 0.5f));

        // Three seconds lets the zombie find the player, close in and start biting.
        DaveScene.Run(3f);
        var player = DaveScene.Player;
        Assert.Same(player, Target(zombie));
        // The zombie must stop on the player's larger-x side, at a gap between 0.5 and 0.9 that
        // brackets Bite's 0.8 begin distance.
        Assert.InRange(zombie.transform.position.x - player.transform.position.x, 0.5f, 0.9f);
        // Face -1 is expected because the player lies at smaller x.
        Assert.Equal(-1, zombie.GetInterface<IFlipAble>().GetFace());
        var weapon = zombie.GetInterface<IWeaponSlots>().GetFirstEquipment();
        // The first melee attack on the mouth weapon must be mid-swing at this moment.
        Assert.True(weapon.GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0).IsAttacking());
    }

    [Fact]
    public void ZombieTargetsWhatItHearsNearbyOrWhatHitsItAndDropsItPast17()
    {
        Build();
        // No gear and no sight here. One tree runs Listen, IsGetAttack and the disengage check
        // side by side, and UnitListen is added as an extra unit on the body.
        var item = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { new Parallel(new AI_Action_Listen(), new AI_Action_IsGetAttack(), new AI_Action_Check_DisengageDistance()) }, typeof(UnitListen));
        var (player, near, far) = (DaveScene.Player, item.CreateLogicGo(new Vector3(0, 0, 0.5f)), item.CreateLogicGo(new Vector3(20, 0, 0.5f)));
        // One tick starts the trees on both zombies before the event is sent.
        DaveScene.Run(0.1f);

        // The asserts follow with no tick, so the published event must reach the zombies during
        // Publish. Only the zombie at x = 0 is expected to react.
        DaveScene.Entry.Container.Resolve<IPublisher<OnListenEvent>>().Publish(new OnListenEvent(player));
        Assert.Same(player, Target(near));
        Assert.Null(Target(far));
        // A 1-damage hit from the player makes the zombie at x = 20 target him without waiting for
        // a tick.
        far.GetComponent<UnitBattleHealth>().GetAttack(DamageInfo.Create(player, far, 1, far.transform.position, Vector3.left, 0));
        Assert.Same(player, Target(far));
        // After one tick the disengage check clears the distant zombie's target, while the near
        // one keeps the player.
        DaveScene.Run(0.1f);
        Assert.Same(player, Target(near));
        Assert.Null(Target(far));
    }

    [Fact]
    public void HitZombieLeapsOntoThePlayerAndCatchesHim()
    {
        Build();
        // The jump skill lasts 1 s, and its catch buff lasts 100 s so it is still on when checked.
        var sound = DaveScene.Asset<SoundDataNormal>("LeapSound", ("Clip", new AudioClip("leap", 0.1f)));
        var skill = DaveScene.Asset<ZombieJumpAttack_Skill>("Leap", ("Duration", 1f), ("JumpSound", sound), ("CatchAnimation", "catch"),
            ("BuffData", DaveScene.Asset<BuffData>(nameof(BuffType.Buff_PlayerBeCatched), ("Duration", 100f))));
        // The sequence waits until the zombie is hit, then jumps with the skill, then runs
        // DisableBehavior.
        var tree = new Sequence(new AI_Action_IsGetAttack { GetAttackIsReturnSuccess = true }, new AI_Action_JumpToPoint { JumpSkill = skill },
            new AI_Action_DisableBehavior());
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { tree }).CreateLogicGo(new Vector3(5, 0, 0.5f));
        // Running 2.1 s with no hit shows the zombie does not leap on its own.
        DaveScene.Run(2.1f);
        var player = DaveScene.Player;
        Assert.False(player.HasBuff(BuffType.Buff_PlayerBeCatched));

        zombie.GetComponent<UnitBattleHealth>().GetAttack(DamageInfo.Create(player, zombie, 1, zombie.transform.position, Vector3.left, 0));
        // 1.1 s covers the 1 s jump. Afterwards the player carries the catch buff and the zombie
        // stands at his x to one decimal.
        DaveScene.Run(1.1f);
        Assert.True(player.HasBuff(BuffType.Buff_PlayerBeCatched));
        Assert.Equal(player.transform.position.x, zombie.transform.position.x, 1);
        Assert.Equal(-1, zombie.GetInterface<IFlipAble>().GetFace());
    }

    [Fact]
    public void ZombieRisesWandersAndSwitchesItsBuffsAndMoves()
    {
        Build();
        var angry = DaveScene.Asset<BuffData>(nameof(BuffType.Buff_Angry), ("Duration", 100f));
        // In order: rise, turn angry for 100 s, walk for exactly 0.5 s (the min and max are
        // equal), drop the anger, open flying, open walking, then DisableBehavior.
        var tree = new Sequence(new AI_Action_RiseShow(), new AI_Action_AddBuff { BuffData = angry }, new AI_Action_RandomWalk { walkTime = new Vector2(0.5f, 0.5f) },
            new AI_Action_RemoveBuff { BuffName = BuffType.Buff_Angry }, new Ai_Action_OpenFly { MoveType = MoveType.Fly },
            new AI_Action_OpenMovement { MoveType = MoveType.Walk }, new AI_Action_DisableBehavior());
        var item = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { tree }, typeof(UnitFly));
        // UnitFly gets the item's own move data, so it flies at the same speed 2 as it walks.
        DaveScene.Set(item.LogicPrefab.GetComponent<UnitFly>(), "_moveData", item.MoveDatas[0]);
        var zombie = item.CreateLogicGo(new Vector3(4, 0, 0));

        // Timeline: at 0.5 s the zombie is still rising from below ground. By 1.1 s it stands at y
        // = 0 and is angry, and by 1.6 s the 0.5 s walk is over and the anger is gone.
        DaveScene.Run(0.5f);
        Assert.InRange(zombie.transform.position.y, -1f, -0.5f);
        DaveScene.Run(0.6f);
        Assert.Equal(0f, zombie.transform.position.y, 2);
        Assert.True(zombie.HasBuff(BuffType.Buff_Angry));
        DaveScene.Run(0.5f);
        Assert.Equal(4 + 0.5f * zombie.GetInterface<IFlipAble>().GetFace(), zombie.transform.position.x, 1); // Walked 0.5 s the way it faces
        Assert.False(zombie.HasBuff(BuffType.Buff_Angry));

        // With both modes opened, walking is set to the right and flying upward. After 0.5 s, x is
        // unchanged while y reaches 1 (speed 2 for 0.5 s), so the test expects flying to replace
        // walking.
        zombie.GetInterface<IWalkAble>().SetDirection(Vector3.right);
        zombie.GetInterface<IFlyAble>().SetDirection(Vector3.up);
        var x = zombie.transform.position.x;
        DaveScene.Run(0.5f);
        Assert.Equal(x, zombie.transform.position.x);
        Assert.Equal(1f, zombie.transform.position.y, 2);
    }

    [Fact]
    public void HitZombieStepsAsideOncePerHit()
    {
        Build();
        // Each hit lets the sequence step right for 0.5 s. The sequence then waits at IsGetAttack
        // again, so 1.5 s after one hit the zombie has moved only once.
        var tree = new Sequence(new AI_Action_IsGetAttack { GetAttackIsReturnSuccess = true },
            new AI_Action_MoveDIr { MoveTime = 0.5f, Direction = Vector3.right });
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { tree }).CreateLogicGo(new Vector3(5, 0, 0.5f));
        DaveScene.Run(0.1f);
        zombie.GetComponent<UnitBattleHealth>().GetAttack(DamageInfo.Create(DaveScene.Player, zombie, 1, zombie.transform.position, Vector3.left, 0));
        DaveScene.Run(1.5f);
        Assert.Equal(6f, zombie.transform.position.x, 1); // Half a second at speed 2, then it waits for the next hit
    }

    [Fact]
    public void RisingZombieRisesAgainOnEachRun()
    {
        Build();
        // RiseShow is the only tree and restarts each time it ends, so 1.5 s puts the zombie into
        // its second rise.
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { new AI_Action_RiseShow() }).CreateLogicGo(new Vector3(4, 0, 0));
        DaveScene.Run(1.5f);
        Assert.InRange(zombie.transform.position.y, -1f, -0.5f); // Half a second into its second rise
    }

    [Fact]
    public void LookTargetHandsItsTriggerBackEachTimeItEnds()
    {
        Build();
        // Without a hit, the tree ends after the 0.5 s idle and restarts, so LookTarget starts
        // about four times in 2 s.
        var tree = new Parallel(new AI_Action_LookTarget { triggerData = Look() },
            new Sequence(new AI_Action_Idle { idleTime = new Vector2(0.5f, 0.5f) }, new AI_Condition_IsGetAttack())); // Looks anew every half second unless hit
        var zombie = Zombie<Logic_NormalZombie>(new ItemData[0], new Task[] { tree }).CreateLogicGo(new Vector3(4, 0, 0.5f));
        DaveScene.Run(2f);
        // However often LookTarget restarts, exactly one trigger named after the zombie plus
        // ":LookTrigger" may exist.
        Assert.Single(Object.FindObjectsOfType<TriggerObj>(), t => t.name == zombie.name + ":LookTrigger");
    }
}
