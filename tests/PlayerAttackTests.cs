/*
 * Checks the player's attacks in the built scene: shotgun fire and reload, melee swings, charged
 * waves, combo time lags and throwing the weapon. Damage is read from the zombie's health, which
 * the assertions take to start at 500. Ammo reaches a private counter by reflection. EquipWeapon
 * swaps the shotgun for a one-attack weapon, and PlayerScene.Animate replaces the animator with
 * small test states where a test needs its own animation flow.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using Xunit;
using static PlayerScene;
using Object = UnityEngine.Object;

public class PlayerAttackTests
{
    static int Health(GameObject go) => go.GetInterface<IHealth>().CurrentHealth.Value;

    /// <summary>
    /// Reads the private instance field currentUseCount declared on
    /// AttackData&lt;Attack_ShotGunShootData&gt;. GetValue throws unless the gun is of that type or
    /// derives from it.
    /// </summary>
    static int Ammo(IShootAble gun) =>
        (int)typeof(AttackData<Attack_ShotGunShootData>).GetField("currentUseCount", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(gun);

    static IShootAble Gun() => DaveScene.Player.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>();

    /// <summary>
    /// Counts only active straight bullets, since FindObjectsOfType skips inactive objects.
    /// </summary>
    static int Bullets() => Object.FindObjectsOfType<Logic_StreightBullet>().Length;

    /// <summary>
    /// The zombie just right of the player, at its depth.
    /// </summary>
    static GameObject ZombieAhead(float dx = 1)
    {
        var zombie = DaveScene.Zombie;
        // Only x is offset, so y and z match the player's. A negative dx puts the zombie on the
        // left.
        zombie.transform.position = DaveScene.Player.transform.position + new Vector3(dx, 0, 0);
        return zombie;
    }

    static TriggerData Trigger(Vector3 size)
    {
        // Kept under an inactive holder like ItemTests.Prefab, then wrapped in a TriggerData
        // asset.
        var holder = new GameObject("TestPrefabs");
        holder.SetActive(false);
        var go = new GameObject("Trigger");
        go.transform.SetParent(holder.transform, false);
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        go.AddComponent<TriggerObj>();
        return DaveScene.Asset<TriggerData>("Trigger", ("TriggerPrefab", go));
    }

    /// <summary>
    /// A one-attack weapon in the player's bag, equipped in place of the shotgun.
    /// </summary>
    static GameObject EquipWeapon(AttackData attack)
    {
        DaveScene.Set(attack, "SelfData", attack);
        var prefab = Object.Instantiate(DaveScene.Shotgun.LogicPrefab, DaveScene.Shotgun.LogicPrefab.transform.parent);
        var item = DaveScene.Asset<ItemWeapon>("Item_Test", ("ItemName", "Test"), ("ItemType", ItemType.Equipment | ItemType.Weapon),
            ("BodyPointPart", BodyPointType.RightWeaponPos), ("LogicPrefab", prefab),
            ("WeaponData", DaveScene.Asset<UnitWeaponData>("TestWeapon", ("NeedAttacks", new[] { attack }))));
        var p = DaveScene.Player;
        // The right slot is emptied first so EquipEquipment has room. The data also goes into the
        // bag, which ChargeShoot later empties.
        p.ToolRole().UnEquipEquipment(BodyPointType.RightWeaponPos);
        var data = item.CreateActiveItemData();
        RoleData.Player.BagItems.GetInventory.AddItem(data);
        var weapon = item.CreateLogicGo(p.transform.position, data);
        Assert.True(p.ToolRole().EquipEquipment(weapon));
        return weapon;
    }

    [Fact]
    public void HeldFireReloadsWhenEmptyThenBulletsFlyAndHitTheZombie()
    {
        Start();
        var zombie = DaveScene.Zombie;
        Assert.Equal(0, Ammo(Gun()));
        var firstRound = -1;
        Input.SetMouseButton(0, true);
        // Each frame the mouse tracks the zombie's x offset. firstRound takes the bullet count at
        // the first frame after one shot is spent.
        DaveScene.Run(1.5f, () =>
        {
            Mouse(zombie.transform.position.x - DaveScene.Player.transform.position.x);
            if (firstRound < 0 && Ammo(Gun()) == 7) firstRound = Bullets(); // One round of the 8 reloaded
        });
        // One shot fires 6 bullets.
        Assert.Equal(6, firstRound);
        Assert.True(Health(zombie) < 500);
        Assert.Equal(0, (500 - Health(zombie)) % 10); // Damage 10 a bullet
    }

    [Fact]
    public void FacingLeftBulletsFlyLeftAndHitTheZombieThere()
    {
        Start();
        // With the zombie 4 to the left and the mouse held 4 left, the player faces -1.
        var zombie = ZombieAhead(-4);
        Input.SetMouseButton(0, true);
        DaveScene.Run(1.35f, () => Mouse(-4));
        Assert.Equal(-1, DaveScene.Player.GetInterface<IFlipAble>().GetFace());
        Assert.Equal(260, Health(zombie)); // 4 shots of 6 bullets of 10
    }

    [Fact]
    public void ReloadPressInTheShootStateRefillsTheAmmo()
    {
        Start();
        Assert.Equal(0, Ammo(Gun()));
        // R alone, with no fire held, reloads within 0.1 s.
        Input.SetKey(KeyCode.R, true);
        DaveScene.Run(0.1f);
        Assert.Equal(8, Ammo(Gun())); // UseCount
    }

    [Fact]
    public void MeleePressSwingsHitsWhatTheTriggerFindsThenCoolsDown()
    {
        var p = Start();
        // Melee deals 30 damage with a 0.5 s cooldown, hits whatever a unit-cube trigger finds,
        // and places its begin effect on the target.
        var melee = DaveScene.Asset<Attack_MeleeCancleData>("Melee", ("Damage", 30), ("AttackCD", 0.5f),
            ("MeleeTriggerData", Trigger(Vector3.one)), ("HoldPoint", BodyPointType.HoldPoint), ("AttackPoint", BodyPointType.AttackPoint),
            ("AimPoint", BodyPointType.AimPoint), ("SpawnFxPosType", SpawnFxPosType.Target),
            ("BeginAttackFx", new[] { DaveScene.Asset<FxData>("Slash", ("FxPrefab", new GameObject("Slash"))) }));
        EquipWeapon(melee);
        var order = State<State_Player_OrderStreightMelee>();
        order.StreightMeleeAnimationName.animationName = "swing";
        // Animate makes each state loop, so the two added transitions form the chain swing,
        // recover, idle.
        var animator = Animate(("idle", order), ("swing", State<State_Entity_AttackMelee>()), ("recover", State<State_Entity_AttackShakeEnd>()));
        animator.runtimeAnimatorController.AddTransition("swing", "recover");
        animator.runtimeAnimatorController.AddTransition("recover", "idle");
        var zombie = ZombieAhead();
        var attack = p.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>();
        p.GetInterface<IHaveTarget>().SetTarget(zombie);
        DaveScene.Run(0.1f, () => Mouse(1));
        Input.SetMouseButton(1, true);
        DaveScene.Run(0.5f);
        Assert.True(animator.Plays("swing"));
        Assert.True(attack.IsAttacking(false));
        // 500 - 30 = 470, so exactly one hit landed in the 0.5 s.
        Assert.Equal(470, Health(zombie));
        var slash = Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Slash(Clone)");
        Assert.Equal(zombie.transform.position, slash.position); // The swing's fx at its target
        // 1.6 s later the chain is back at idle with the cooldown still running; 0.5 s more clears
        // it.
        DaveScene.Run(1.6f);
        Assert.True(animator.Plays("idle"));
        Assert.False(attack.IsAttacking());
        Assert.True(attack.IsAttackCD());
        DaveScene.Run(0.5f);
        Assert.False(attack.IsAttackCD());
    }

    [Fact]
    public void HeldMeleeChargesAndReleaseWavesTheLastReachedStage()
    {
        Start();
        var wave = State<State_Player_Upper_OrderAttackWave>();
        // Sets the private progress events: leaving the charge state after normalized time 0.3
        // reaches waveA, after 0.6 waveB. Test states last 1 s, so normalized time tracks seconds.
        JsonUtility.FromJsonOverwrite("{\"_prograssEvents\":[{\"normalizedTime\":0.3,\"trigger_animation\":\"waveA\"}," +
            "{\"normalizedTime\":0.6,\"trigger_animation\":\"waveB\"}]}", wave);
        var animator = Animate(("idle", State<State_Player_Upper_OrderAttackCharge>()), ("upper_attack_charge", wave), ("waveA", null), ("waveB", null));
        DaveScene.Run(0.1f);
        Assert.True(animator.Plays("idle"));
        Input.SetMouseButton(1, true);
        DaveScene.Run(0.7f);
        Assert.True(animator.Plays("upper_attack_charge"));
        // The button is released after 0.7 s, past the 0.6 stage, so waveB plays.
        Input.SetMouseButton(1, false);
        DaveScene.Run(0.05f);
        Assert.True(animator.Plays("waveB"));
    }

    [Fact]
    public void FifthComboLagsTheGameForItsTimeAndKeepsOutLowerLags()
    {
        Start();
        for (int i = 0; i < 4; i++)
        {
            GameEntry.ComboManager.AddCombo();
        }
        DaveScene.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        // Four combos leave the scale at 1; the fifth slows it to 0.3.
        GameEntry.ComboManager.AddCombo();
        DaveScene.Run(0.1f);
        Assert.Equal(0.3f, Time.timeScale);
        // A 1 s lag from a player hit does not replace the combo lag.
        GameEntry.ComboManager.LagGame(ComboManager.LagType.PlayerGetAttack, 1).Forget();
        DaveScene.Run(0.1f);
        Assert.Equal(0.3f, Time.timeScale);
        // 0.1 + 0.1 + 0.45 = 0.65 s after the fifth combo, the lag is over.
        DaveScene.Run(0.45f);
        Assert.Equal(1f, Time.timeScale); // 0.6 s unscaled, no restore
    }

    [Fact]
    public void EachHitRestartsTheComboResetClock()
    {
        Start();
        var counts = new int[4];
        // Hits 0.5 s apart keep counting 1 to 4 over 2 s, so each AddCombo must restart the reset
        // wait.
        for (int i = 0; i < 4; i++)
        {
            GameEntry.ComboManager.AddCombo();
            counts[i] = GameEntry.ComboManager.currentComboCount;
            DaveScene.Run(0.5f);
        }
        Assert.Equal(new[] { 1, 2, 3, 4 }, counts);
    }

    [Fact]
    public void ChargeShootThrowsTheWeaponOutOfBagAndSlotAndItDamagesWhatItHits()
    {
        var p = Start();
        // One 0.5 x 0.5 x 1 trigger serves both for hits and for finding the ground.
        var trigger = Trigger(new Vector3(0.5f, 0.5f, 1));
        var weapon = EquipWeapon(DaveScene.Asset<Attack_ThrowWeaponData>("Throw", ("Damage", 40), ("AttackTrigger", trigger),
            ("AttackTriggerFindGround3D", trigger), ("HoldPoint", BodyPointType.HoldPoint), ("AttackPoint", BodyPointType.AttackPoint),
            ("AimPoint", BodyPointType.AimPoint)));
        var zombie = ZombieAhead(3);
        var data = weapon.GetActiveItemData();
        DaveScene.Run(0.1f, () => Mouse(3));
        p.ToolRole().ChargeShoot(1);
        Assert.Null(p.GetInterface<IWeaponSlots>().GetFirstEquipment());
        Assert.DoesNotContain(data, p.GetInterface<IItemBag>().GetAllItem());
        DaveScene.Run(0.3f);
        // 0.3 s later the weapon has passed the zombie at x + 3 and dealt 40 damage: 500 - 40 =
        // 460.
        Assert.True(weapon.transform.position.x > p.transform.position.x + 3);
        Assert.Equal(460, Health(zombie));
    }
}
