/*
 * Tests the combat manager on zombies spawned into the test scene. LimbZombie and Limb build a
 * copy of the level's zombie prefab with child limbs carrying chosen components and fields. The
 * tests then send DamageInfo through CombatManager.DoAttack and check health, death events, limb
 * states, camps, sound, effects, buffs, camera shake and knockback speed. Each test rebuilds the
 * scene, so a zombie made in one test is not seen by another.
 */
using GARMERO;
using GARMERO.Combat;
using GARMERO.GameProgress;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Shortcut to the manager's single instance, read each time it is used.
    /// </summary>
    static CombatManager Combat => ManagerBase<CombatManager>.Instance;

    /// <summary>
    /// The attacker defaults to the player, and the hit lands at the victim's own position pointing
    /// right.
    /// </summary>
    static DamageInfo Hit(GameObject victim, int damage, GameObject attacker = null) =>
        DamageInfo.Create(attacker ?? DaveScene.Player, victim, damage, victim.transform.position, Vector3.right, 5);

    // A copy of the level's zombie with a limb control, an arm that passes hits on and a head whose own death kills.
    internal static GameObject LimbZombie(CombatFxSoundData fx = null, System.Type limbUnit = null)
    {
        // A copy made under the same parent, so the level's own prefab keeps none of the added
        // limbs.
        var prefab = Object.Instantiate(DaveScene.ZombieItem.LogicPrefab, DaveScene.ZombieItem.LogicPrefab.transform.parent);
        prefab.AddComponent<UnitZombieControl>();
        if (fx != null)
            DaveScene.Set(prefab.AddComponent<UnitCombatFxSound>(), "combatData", fx);
        Limb(prefab, "Arm", typeof(LimbTsfDamage_U), limbUnit);
        // The head has its own 20 health and is marked important, so damage to the head alone can
        // kill the zombie.
        var head = Limb(prefab, "Head", typeof(UnitBattleHealth), typeof(LimbDropAble_U), limbUnit);
        DaveScene.Set(head.GetComponent<UnitBattleHealth>(), "maxHealth", 20);
        DaveScene.Set(head.GetComponent<LimbDropAble_U>(), "isImportant", true);
        // Spawns the changed copy through LogicManager at x 3 and returns the spawned object, not
        // the prefab.
        return ManagerBase<LogicManager>.Instance.ShowLogic(DaveScene.ZombieItem, prefab, new Vector3(3, 0, 0));
    }

    static GameObject Limb(GameObject body, string name, params System.Type[] units)
    {
        // Each limb is placed one unit above its parent, with a kinematic body. Null entries in
        // units are skipped, so LimbZombie's optional limbUnit adds nothing when it is not given.
        var go = new GameObject(name, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SkeletonUtilityBone), typeof(HingeJoint2D));
        go.transform.SetParent(body.transform, false);
        go.transform.localPosition = Vector3.up;
        go.GetComponent<Rigidbody2D>().isKinematic = true;
        foreach (var unit in units)
            if (unit != null)
                go.AddComponent(unit);
        return go;
    }

    [Fact]
    public void DoAttackDropsClampsDiesOnceFreesLimbsAndPoolsTheZombie()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var zombie = LimbZombie();
        var health = zombie.GetInterface<IHealth>();
        int deaths = 0;
        zombie.GetInterface<IDieAble>().OnDie += _ => deaths++;

        // 500 − 120 = 380. The 1000 hit is clamped to 0 rather than going negative, and the 10 hit
        // that follows must not raise a second death.
        Assert.True(Combat.DoAttack(Hit(zombie, 120)));
        Assert.Equal(380, health.CurrentHealth.Value);
        Combat.DoAttack(Hit(zombie, 1000));
        Combat.DoAttack(Hit(zombie, 10));
        Assert.Equal(0, health.CurrentHealth.Value);
        Assert.Equal(1, deaths);
        // Death frees every limb from Connect and clears the zombie's camp to Null.
        Assert.All(zombie.GetComponent<UnitZombieControl>().GetAllLimbs(), l => Assert.NotEqual(ILimb.LimbState.Connect, l.SelfLimbState));
        Assert.Equal(CampType.Null, zombie.GetInterface<ICampType>().CampType);

        // Still active 2.9 s after death and inactive by 3.1 s, when it has been taken back into
        // the pool.
        DaveScene.Run(2.9f);
        Assert.True(zombie.activeSelf);
        DaveScene.Run(0.2f);
        Assert.False(zombie.activeSelf);
    }

    [Fact]
    public void LimbsPassHitsToTheBodyAndAnImportantLimbKillsThenDetaches()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var zombie = LimbZombie();
        var arm = zombie.transform.Find("Arm").GetComponent<LimbBase>();
        var head = zombie.transform.Find("Head").GetComponent<LimbBase>();

        // A 30 hit on the arm comes off the body's 500, leaving 470, and the arm stays connected.
        Assert.True(Combat.DoAttack(Hit(arm.gameObject, 30)));
        Assert.Equal(470, zombie.GetInterface<IHealth>().CurrentHealth.Value);
        Assert.Equal(ILimb.LimbState.Connect, arm.SelfLimbState);

        int passedOn = 0;
        zombie.GetInterface<IGetAttackAble>().OnGetAttack += _ => passedOn++;
        // The 1 hit on the head is passed on to the body's OnGetAttack once. Then 1 + 20 = 21
        // reaches the head's 20 health, which kills the zombie.
        Combat.DoAttack(Hit(head.gameObject, 1));
        Assert.Equal(1, passedOn);
        Combat.DoAttack(Hit(head.gameObject, 20));
        Assert.True(zombie.GetInterface<IDieAble>().IsDie);
        // The dead head first follows the body while disconnected, and is fully disconnected 0.15
        // s later. The arm stays in the following state.
        Assert.Equal(ILimb.LimbState.FollowButDisconnect, head.SelfLimbState);
        DaveScene.Run(0.15f);
        Assert.Equal(ILimb.LimbState.Disconnect, head.SelfLimbState);
        Assert.Equal(ILimb.LimbState.FollowButDisconnect, arm.SelfLimbState);
    }

    [Fact]
    public void ALimbUnderALimbPassesItsHitsToTheBody()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var prefab = Object.Instantiate(DaveScene.ZombieItem.LogicPrefab, DaveScene.ZombieItem.LogicPrefab.transform.parent);
        prefab.AddComponent<UnitZombieControl>();
        // Foot is a child of Leg, so a hit on the foot must pass through two limbs to reach the
        // body: 500 − 10 = 490.
        Limb(Limb(prefab, "Leg", typeof(LimbTsfDamage_U)), "Foot", typeof(LimbTsfDamage_U));
        var zombie = ManagerBase<LogicManager>.Instance.ShowLogic(DaveScene.ZombieItem, prefab, new Vector3(3, 0, 0));

        Assert.True(Combat.DoAttack(Hit(zombie.transform.Find("Leg/Foot").gameObject, 10)));
        Assert.Equal(490, zombie.GetInterface<IHealth>().CurrentHealth.Value);
    }

    [Fact]
    public void HitAndDeathPlayTheirSoundFxBuffShakeAndCombo()
    {
        DaveScene.Build(debug: false);
        // Field names are given as the data class spells them, OnGettAttackFx included.
        var fx = DaveScene.Asset<CombatFxSoundData>("ZombieFx",
            ("OnGetAttackSound", new SoundData[] { DaveScene.Asset<SoundData>("Ouch", ("Clips", new[] { new AudioClip("ouch", 0.5f) })) }),
            ("OnGettAttackFx", new FxData[] { DaveScene.Asset<FxData>("Spark", ("FxPrefab", new GameObject("Spark")), ("Duration", 0.5f)) }),
            ("OnGetAttackBuff", new BuffData[] { DaveScene.Asset<BuffData>("Stun", ("Duration", 5f)) }),
            ("OnGetAttackShakeData", DaveScene.Asset<CameraShakeData>("Shake")),
            ("OnDieSound", new SoundData[] { DaveScene.Asset<SoundData>("Groan", ("Clips", new[] { new AudioClip("groan", 0.5f) })) }));
        DaveScene.Run(2.5f);
        var zombie = LimbZombie(fx);
        var camera = Logic_Camera.Instance.transform;
        var still = camera.position;

        Combat.DoAttack(Hit(zombie, 10));
        DaveScene.Run(0.05f);
        // After 0.05 s the camera has moved from its resting position, the ouch source has been
        // placed on the zombie, the Spark clone is active and the zombie holds Stun.
        Assert.NotEqual(still, camera.position);
        var sound = Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "ouch");
        Assert.InRange(Vector3.Distance(zombie.transform.position, sound.transform.position), 0, 0.05f);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Spark(Clone)" && t.gameObject.activeInHierarchy);
        Assert.True(GameEntry.BuffManager.HasBuff(zombie, "Stun"));

        // The zombie holds 490, so a 500 hit kills it. Death plays its groan as a child of the
        // zombie and removes the Stun buff, which had 5 s left.
        Combat.DoAttack(Hit(zombie, 500));
        Assert.Single(zombie.GetComponentsInChildren<AudioSource>(), a => a.clip.name == "groan");
        Assert.False(GameEntry.BuffManager.HasBuff(zombie, "Stun"));
        DaveScene.Run(1f);
        // The 0.5 s ouch clip is over after 1 s, so its source object must be destroyed, which is
        // checked with Unity's null comparison. The 0.5 s Spark is no longer active either.
        Assert.True(sound == null);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Spark(Clone)" && t.gameObject.activeInHierarchy);
    }

    [Fact]
    public void CampsDecideWhoCanBeHitAndKnockbackIsCapped()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var zombie = LimbZombie();
        var health = zombie.GetInterface<IHealth>().CurrentHealth;

        // A hit from the level's zombie and a player hit on a Stealth target are both refused, and
        // health stays at 500.
        Assert.False(Combat.DoAttack(Hit(zombie, 10, attacker: DaveScene.Zombie)));
        Combat.SetCampType(zombie, CampType.Stealth);
        Assert.False(Combat.DoAttack(Hit(zombie, 10)));
        Assert.Equal(500, health.Value);

        // A stand-in collider with no camp of its own is always hit, and passes the hit to its owner.
        var proxy = new GameObject("Proxy");
        // Parent is set while the object is inactive, so it is already in place when the object is
        // activated.
        proxy.SetActive(false);
        DaveScene.Set(proxy.AddComponent<MonoTransfomDamage>(), "Parent", zombie);
        proxy.SetActive(true);
        // With the camp reset, a hit from the level's zombie on the proxy lands: 500 − 10 = 490.
        // The proxy's own event reports who attacked.
        Combat.ResetCampType(zombie);
        DamageInfo heard = null;
        proxy.GetInterface<IGetAttackAble>().OnGetAttack += d => heard = d;
        Assert.True(Combat.DoAttack(Hit(proxy, 10, attacker: DaveScene.Zombie)));
        Assert.Equal(490, health.Value);
        Assert.Same(DaveScene.Zombie, heard?.attacker);

        // Sets the hit's strenth field by name to a huge value; 0.05 s later the body's speed must
        // lie between 9 and about 10, so the push is capped rather than scaled.
        Combat.DoAttack(DaveScene.Set(Hit(zombie, 0), "strenth", 10000f));
        DaveScene.Run(0.05f);
        var speed = zombie.GetComponent<Rigidbody2D>().velocity.magnitude;
        Assert.InRange(speed, 9f, 10.01f);
    }
}
