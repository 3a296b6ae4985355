/*
 * Scene-level checks of several systems. They cover camera following, its limit and shake, a limit
 * area that walls in the player, unit shadows and water, and draw order from depth. They also
 * cover animator state behaviours (update windows, buffs, effects and sounds), freed limbs landing
 * on 2D ground, effect movement, fading and pooling, and Spine skins with zombie tinting. Actor
 * clones the level's zombie prefab under the same parent, adds Head and Bottom points, and gives
 * it an animator whose named states each carry one behaviour and lead back to idle, then shows it
 * through LogicManager. Go, Ground, ToGround and Shown are small builders and probes shared by the
 * tests.
 */
using System;
using Cinemachine;
using GARMERO.Combat;
using GARMERO.GameProgress;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
    /// <summary>
    /// Parents with worldPositionStays false, so the new object keeps its local zero transform
    /// under the parent.
    /// </summary>
    static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// This is the parent of the zombie's prefab; objects made here sit beside the level's own
    /// prefabs as sources for ShowLogic and the effect pools.
    /// </summary>
    static Transform Prefabs => DaveScene.ZombieItem.LogicPrefab.transform.parent;

    // A copy of the level's zombie with more units, its own animator states ("idle" first) and a head point.
    static GameObject Actor(Vector3 position, Action<GameObject> setup, params (string name, float length, StateMachineBehaviour state)[] states)
    {
        // The clone is made under the same parent as the source prefab, so ShowLogic below copies
        // it like any level prefab.
        var prefab = Object.Instantiate(DaveScene.ZombieItem.LogicPrefab, Prefabs);
        Go("Head", prefab.transform).transform.localPosition = new Vector3(0, 2, 0);
        Go("Bottom", prefab.transform).transform.localPosition = new Vector3(0, 0.1f, 0);
        var controller = new RuntimeAnimatorController();
        controller.AddState("idle");
        foreach (var (name, length, state) in states)
        {
            // Each extra state has its own length, does not loop, and carries its behaviour; the
            // transition sends it back to idle when it ends.
            controller.AddState(name, 0, length, false, state);
            controller.AddTransition(name, "idle");
        }
        // The true argument finds the Animator even if it sits on an inactive child.
        prefab.GetComponentInChildren<Animator>(true).runtimeAnimatorController = controller;
        // Setup runs on the source before ShowLogic copies it, so components added there exist on
        // the shown zombie.
        setup(prefab);
        return ManagerBase<LogicManager>.Instance.ShowLogic(DaveScene.ZombieItem, prefab, position);
    }

    /// <summary>
    /// Layer 10 as a mask is 1 &lt;&lt; 10 = 1024, matching the layer Ground uses.
    /// </summary>
    static RayData ToGround() => DaveScene.Asset<RayData>("ToGround", ("LayerMask", (LayerMask)(1 << 10)));

    static void Ground()
    {
        var ground = new GameObject("Ground", typeof(BoxCollider)) { layer = 10 };
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // The box's centre is at y -0.5 and its height is 1, so its top face lies at y 0, which is
        // where shadows are expected to land.
        ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
    }

    /// <summary>
    /// Matches by exact name and requires the object to be active in the hierarchy, so pooled
    /// copies that have been returned do not count.
    /// </summary>
    static bool Shown(string name) => Array.Exists(Object.FindObjectsOfType<Transform>(), t => t.name == name && t.gameObject.activeInHierarchy);

    [Fact]
    public void CameraFollowsThePlayerInsideItsLimitsAndShakesOnAState()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        var camera = Logic_Camera.Instance.transform;
        var player = DaveScene.Player.transform;
        // The camera's x offset from the player is recorded after the start sequence and must be
        // the same after the player walks.
        var offset = camera.position.x - player.position.x;
        var start = player.position.x;

        Input.SetKey(KeyCode.D, true);
        DaveScene.Run(1f);
        Input.SetKey(KeyCode.D, false);
        DaveScene.Run(0.1f);
        Assert.True(player.position.x > start + 1);
        Assert.Equal(offset, camera.position.x - player.position.x, 2);

        player.position = new Vector3(30, 0, 0.5f);
        DaveScene.Run(0.1f);
        // With the player moved to x 30, the camera stops at x 20, the edge of its range.
        Assert.Equal(20, camera.position.x, 2);

        var shake = ScriptableObject.CreateInstance<State_Common_ShakeCamera>();
        shake.ShakeData = DaveScene.Asset<GARMERO.CameraShakeData>("RoarShake");
        // The zombie stands at x 25, near the camera. Playing its roar state runs the shake
        // behaviour, so within 0.05 s the camera leaves its still position.
        var zombie = Actor(new Vector3(25, 0, 0), _ => { }, ("roar", 0.5f, shake));
        DaveScene.Run(0.1f);
        var still = camera.position;
        zombie.GetComponentInChildren<Animator>().Play("roar");
        DaveScene.Run(0.05f);
        Assert.NotEqual(still, camera.position);
    }

    [Fact]
    public void LimitAreaLocksTheCameraAndWallsThePlayerInForItsDuration()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        var area = new GameObject("LimitArea");
        // The area stays inactive while its fields are set, so its components only start once
        // everything below is assigned.
        area.SetActive(false);
        // Its trigger lies past the camera's spawn range (x up to 20), whose collider would set it off.
        area.transform.position = new Vector3(21, 0, 0.5f);
        area.AddComponent<BoxCollider>().isTrigger = true;
        var limit = area.AddComponent<CameraLimmitArea>();
        limit.NewCameraRange = Go("Range", area.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
        limit.NewCameraRange.transform.position = new Vector3(10, 0, 0);
        // The new range is centred at x 10 with width 6, spanning x 7 to 13, where the two walls
        // are placed.
        limit.NewCameraRange.size = new Vector3(6, 1, 1);
        limit.LeftWall = Go("Left", area.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
        limit.RightWall = Go("Right", area.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
        limit.LeftWall.transform.position = new Vector3(7, 0, 0);
        limit.RightWall.transform.position = new Vector3(13, 0, 0);
        limit.LimitDuration = 2;
        limit.Progresses = new();
        area.SetActive(true);
        var confiner = Logic_Camera.Instance.GetComponent<CinemachineConfiner>();
        var spawnRange = confiner.m_BoundingVolume;

        // At x 19.9 the player is still left of the trigger at x 21, so the walls stay off until D
        // moves the player into it.
        DaveScene.Player.transform.position = new Vector3(19.9f, 0, 0.5f);
        DaveScene.Run(0.1f);
        Assert.False(limit.LeftWall.gameObject.activeSelf);
        Input.SetKey(KeyCode.D, true);
        DaveScene.Run(0.1f);
        Input.SetKey(KeyCode.D, false);
        DaveScene.Run(1.7f);
        Assert.True(limit.LeftWall.gameObject.activeSelf && limit.RightWall.gameObject.activeSelf);
        Assert.Same(limit.NewCameraRange, confiner.m_BoundingVolume);
        // Once locked, the confiner uses the new range, and the camera must end between x 12.99
        // and 15.
        Assert.InRange(Logic_Camera.Instance.transform.position.x, 12.99f, 15);
        // Moving the right wall to the wall layer makes it block the player, who starts at x 12.2
        // and can get no further than x 12.5 within 0.19 s.
        limit.RightWall.gameObject.layer = DaveScene.WallLayer;
        DaveScene.Player.transform.position = new Vector3(12.2f, 0, 0);
        Input.SetKey(KeyCode.D, true);
        DaveScene.Run(0.19f);
        Input.SetKey(KeyCode.D, false);
        Assert.InRange(DaveScene.Player.transform.position.x, 12.2f, 12.5f);

        // About 2.4 s after the player was placed, the 2 s LimitDuration has run out: the walls
        // are off and the confiner's original volume is back.
        DaveScene.Run(0.3f);
        Assert.False(limit.LeftWall.gameObject.activeSelf || limit.RightWall.gameObject.activeSelf);
        Assert.Same(spawnRange, confiner.m_BoundingVolume);
    }

    [Fact]
    public void ShadowFollowsTheGroundHidesInWaterAndOnDeathAndDepthSetsDrawOrder()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        Ground();
        var water = new GameObject("Water", typeof(BoxCollider)) { layer = 4 };
        water.transform.position = new Vector3(9, 0, 0);
        // The water on layer 4 spans x 8 to 10, so MoveTo(9) puts the zombie in it and MoveTo(4)
        // takes it out.
        water.GetComponent<BoxCollider>().size = new Vector3(2, 4, 10);
        var trigger = Go("WaterTrigger", Prefabs, typeof(BoxCollider), typeof(TriggerObj));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        // The shadow data wires the ground ray, a water trigger limited to layer 4, and the
        // splash, swim and ripple effects.
        var shadowData = DaveScene.Asset<ShadowData>("Shadow", ("ShadowPrefab", Go("Shadow", Prefabs)),
            ("RayData", ToGround()),
            ("waterTriggerData", DaveScene.Asset<TriggerData>("WaterTrigger", ("TriggerPrefab", trigger), ("DefaultLayerMask", (LayerMask)(1 << 4)))),
            ("FallWaterFx", DaveScene.Asset<FxData>("Splash", ("FxPrefab", Go("Splash", Prefabs)))),
            ("SwimInWaterFx", DaveScene.Asset<FxData>("Swim", ("FxPrefab", Go("Swim", Prefabs)))), ("StayInWaterPrefab", Go("Ripple", Prefabs)));
        // The zombie starts at y 0.8, so a shadow found at y 0 shows that it was projected down to
        // the ground.
        var zombie = Actor(new Vector3(3, 0.8f, 0), p =>
        {
            DaveScene.Set(p.AddComponent<UnitShadow>(), "shadowData", shadowData);
            Go("Sprite", p.transform, typeof(SpriteRenderer));
            p.AddComponent<SortingOrderUpdateSet>();
        });
        var walk = zombie.GetInterface<IWalkAble>();
        // The shadow is looked up as the zombie's child that shares the zombie's name.
        var shadow = zombie.transform.Find(zombie.name).gameObject;
        // MoveTo teleports on x and moves the zombie along +z for one 0.05 s step, then stops it,
        // so z and with it the depth sorting change each time.
        void MoveTo(float x)
        {
            zombie.transform.position = new Vector3(x, 0.8f, zombie.transform.position.z);
            walk.SetDirection(new Vector3(0, 0, 1), 100);
            walk.OrderMove();
            DaveScene.Run(0.05f);
            walk.SetDirection(Vector3.zero);
            walk.OrderMove();
        }

        MoveTo(4);
        var z = zombie.transform.position.z;
        Assert.True(shadow.activeSelf);
        Assert.Equal(new Vector3(4, 0, z), shadow.transform.position);
        // The draw order is -(int)(z * 100); the NotEqual check shows that z really moved, so the
        // formula is exercised.
        Assert.Equal(-(int)(z * 100), zombie.GetComponentInChildren<SpriteRenderer>().sortingOrder);
        Assert.NotEqual(0, zombie.GetComponentInChildren<SpriteRenderer>().sortingOrder);

        MoveTo(9);
        Assert.False(shadow.activeSelf);
        // In the water the shadow hides and the ripple is shown; back on land both revert.
        Assert.True(Shown("Ripple(Clone)"));
        MoveTo(4);
        Assert.True(shadow.activeSelf);
        Assert.False(Shown("Ripple(Clone)"));

        ManagerBase<CombatManager>.Instance.DoAttack(DamageInfo.Create(DaveScene.Player, zombie, 1000, zombie.transform.position, Vector3.right, 0));
        MoveTo(5);
        // After a lethal attack the shadow stays hidden even when the body is moved back over dry
        // ground.
        Assert.False(shadow.activeSelf);

        // A flier that can neither die nor turn shows its shadow too, and it follows the flight.
        var bird = Go("Bird", Prefabs, typeof(Logic), typeof(UnitBodyPoint), typeof(UnitFly), typeof(UnitShadow));
        Go("Bottom", bird.transform);
        // A max speed of 6 gives about 3 units in 0.5 s, so the flier must pass x 2.5 while its
        // shadow keeps y 0 and z 1.
        DaveScene.Set(bird.GetComponent<UnitFly>(), "_moveData", DaveScene.Asset<UnitMoveData>("BirdMove", ("MaxMoveSpeed", 6f)));
        DaveScene.Set(bird.GetComponent<UnitShadow>(), "shadowData", shadowData);
        bird = ManagerBase<LogicManager>.Instance.ShowLogic(shadowData, bird, new Vector3(0, 2, 1));
        var fly = bird.GetComponent<UnitFly>();
        fly.SetDirection(Vector3.right);
        fly.EnableMovement();
        DaveScene.Run(0.5f);
        Assert.Equal(new Vector3(bird.transform.position.x, 0, 1), bird.transform.Find(bird.name).position);
        Assert.True(bird.transform.position.x > 2.5f);

        var sprite = new GameObject("Prop", typeof(SpriteRenderer));
        sprite.transform.position = new Vector3(0, 0, 1.5f);
        sprite.AddComponent<UnitSortingOrderSet>();
        // A sprite at z 1.5 gets draw order -(int)(1.5 * 100) = -150 as soon as the component is
        // added.
        Assert.Equal(-150, sprite.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void ANarrowWindowStillUpdatesOnceAndALeftStateTakesItsBuffAlong()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var charge = ScriptableObject.CreateInstance<State_Player_ChargeNoAttackTime>();
        // The update window runs from 0.5 to 0.51 of the charge state.
        DaveScene.Set(charge, "updateRange", new Vector2(0.5f, 0.51f));
        var roar = ScriptableObject.CreateInstance<State_Entity_AddBbuff>();
        // A 100 s duration means the buff can only disappear because the roar state was left.
        roar.BuffData = DaveScene.Asset<BuffData>("Rage", ("Duration", 100f));
        var zombie = Actor(new Vector3(3, 0, 0), _ => { }, ("charge", 0.5f, charge), ("roar", 1f, roar));
        var animator = zombie.GetComponentInChildren<Animator>();

        // A window this narrow runs once: its one update still adds a frame's time.
        animator.Play("charge");
        DaveScene.Run(0.6f);
        // The expected 1/60 is the time of one simulated frame, added by the single update in the
        // window.
        Assert.Equal(1 / 60f, animator.GetFloat("noattacktime"), 4);

        animator.Play("roar");
        DaveScene.Run(0.2f);
        Assert.True(BuffManager.Instance.HasBuff(zombie, "Rage"));
        // Left before its end, the state still removes its buff.
        animator.Play("idle");
        DaveScene.Run(0.1f);
        Assert.False(BuffManager.Instance.HasBuff(zombie, "Rage"));
    }

    [Fact]
    public void FreedLimbsLandEachOnItsOwn2DGroundBelow()
    {
        DaveScene.Build(debug: false);
        var ground2D = Go("Ground2D", Prefabs, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        (ground2D.offset, ground2D.size) = (new Vector2(0, -0.5f), new Vector2(20, 1));
        // The level's ground data uses this 2D box, and ground is found with the layer-10 ray.
        DaveScene.Level.GroundLayerData = DaveScene.Asset<GroundLayerData>("Ground", ("FindGroundRay", ToGround()), ("GroundPrefab", ground2D.gameObject));
        DaveScene.Run(0.5f);
        Ground();
        var zombie = CombatTests.LimbZombie(limbUnit: typeof(UnitCollider2DIn3DSpace));
        var arm = zombie.transform.Find("Arm").GetComponent<Collider2D>();
        var head = zombie.transform.Find("Head").GetComponent<Collider2D>();

        // A lethal attack frees the limbs, which then fall for a second.
        ManagerBase<CombatManager>.Instance.DoAttack(DamageInfo.Create(DaveScene.Player, zombie, 1000, zombie.transform.position, Vector3.right, 0));
        DaveScene.Run(1f);
        Assert.Equal(0.5f, arm.transform.position.y, 2);
        Assert.Equal(0.5f, head.transform.position.y, 2);
        // Two copies of the 2D ground exist after the fall, and each limb collides with exactly
        // one of them while ignoring the other.
        var grounds = Array.FindAll(Object.FindObjectsOfType<BoxCollider2D>(), c => c.name == "Ground2D(Clone)");
        Assert.Equal(2, grounds.Length);
        Assert.Single(grounds, g => !Physics2D.GetIgnoreCollision(arm, g));
        Assert.Single(grounds, g => !Physics2D.GetIgnoreCollision(head, g));
    }

    [Fact]
    public void StatesPlayEffectsThatAnimateAndPoolAndSoundsWhereTheyAre()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var spit = ScriptableObject.CreateInstance<State_Entity_PlayFx>();
        var prefab = Go("Spit", Prefabs);
        Go("Sprite", prefab.transform, typeof(SpriteRenderer));
        // The effect lasts 0.5 s, moves up by 1 and ends at scale 1; with ShowFxBodyPoint set to
        // Head, it starts near the head point at y 2.
        spit.FxData = DaveScene.Asset<TransformDeltaFx_D>("SpitFx", ("FxPrefab", prefab), ("Duration", 0.5f),
            ("EndOffsePos", new Vector3(0, 1, 0)), ("EndScale", 1f));
        spit.ShowFxBodyPoint = BodyPointType.Head;
        // With this flag set, leaving the state also ends the effect.
        spit.isExitInvokeEnd = true;
        var shout = ScriptableObject.CreateInstance<State_Common_PlaySound>();
        shout.Sound = DaveScene.Asset<SoundDataNormal>("Shout", ("Clip", new AudioClip("shout", 0.3f)));
        var zombie = Actor(new Vector3(3, 0, 0), _ => { }, ("spit", 0.2f, spit), ("shout", 0.5f, shout));
        var animator = zombie.GetComponentInChildren<Animator>();

        animator.Play("spit");
        DaveScene.Run(0.25f);
        var fx = Array.Find(Object.FindObjectsOfType<Transform>(), t => t.name == "Spit(Clone)");
        Assert.True(fx.gameObject.activeSelf);
        var y = fx.position.y;
        Assert.InRange(y, 2, 2.3f);
        DaveScene.Run(0.2f);
        // Rising 1 unit over 0.5 s means about 0.4 in 0.2 s, so the rise must fall between 0.3 and
        // 0.5.
        Assert.InRange(fx.position.y - y, 0.3f, 0.5f);
        DaveScene.Run(0.35f);
        // About 0.8 s after the state began, the effect has ended and its copy is inactive again,
        // as returned to the pool.
        Assert.False(fx.gameObject.activeSelf);

        animator.Play("shout");
        DaveScene.Run(0.05f);
        var sound = Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "shout");
        // The sound's source is placed at the zombie's position rather than at the listener.
        Assert.Equal(zombie.transform.position, sound.transform.position);

        // Leaving the level ends the effects still running: they go back to the pool; the new level's play again.
        var slow = DaveScene.Asset<FxData>("Slow", ("FxPrefab", Go("Slow", Prefabs)), ("Duration", 5f));
        // A 5 s effect is still running when the restart happens, so its disappearance comes from
        // leaving the level, not from its duration.
        slow.PlayFx(Vector3.zero);
        DaveScene.Run(0.1f);
        Assert.True(Shown("Slow(Clone)"));
        LevelManager.Instance.Restart();
        DaveScene.Run(0.05f);
        Assert.False(Shown("Slow(Clone)"));
        slow.PlayFx(Vector3.zero);
        DaveScene.Run(0.1f);
        Assert.True(Shown("Slow(Clone)"));
    }

    [Fact]
    public void EffectsFadeToTheirEndAlpha()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var prefab = Go("Fade", Prefabs);
        Go("Sprite", prefab.transform, typeof(SpriteRenderer));
        // The effect lasts 1 s and ends at scale 1, so at 0.5 s it is halfway through its fade.
        DaveScene.Asset<TransformDeltaFx_D>("FadeFx", ("FxPrefab", prefab), ("Duration", 1f), ("EndScale", 1f)).PlayFx(Vector3.zero);
        DaveScene.Run(0.5f);
        // The sprite is found through its parent, since the effect copy is named Fade(Clone) while
        // the child keeps the name Sprite.
        var sprite = Array.Find(Object.FindObjectsOfType<SpriteRenderer>(), s => s.transform.parent.name == "Fade(Clone)");
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
    }

    [Fact]
    public void SkinsAreWornByTheRulesAndTheZombieIsTinted()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.5f);
        var data = new SkeletonData();
        foreach (var (skin, slot) in new[] { ("hat", "head"), ("coat", "body") })
        {
            data.Skins.Add(new Skin(skin));
            // Each skin has one attachment in its own slot: hat in head and coat in body.
            data.FindSkin(skin).SetAttachment(slot, skin);
        }
        var zombie = Actor(new Vector3(3, 0, 0), p =>
        {
            p.GetComponentInChildren<SkeletonMecanim>(true).skeletonData = data;
            // The wear data asks for the hat skin, which the zombie must already show when it
            // spawns.
            DaveScene.Set(p.AddComponent<UnitWearSkin>(), "skinData", DaveScene.Asset<Utility.WearSkinData>("Hat", ("NeedSkins", new[] { "hat" })));
            p.AddComponent<UnitZombieControl>();
        });
        var skeleton = zombie.GetComponentInChildren<SkeletonMecanim>().Skeleton;
        var spine = ManagerBase<SpineManager>.Instance;
        Assert.Equal("hat", skeleton.Skin.Attachments["head"]);

        // Wearing coat adds its attachment; the empty name adds nothing, leaving two attachments.
        spine.WearClothes(zombie, new[] { "coat", "" });
        Assert.Equal(2, skeleton.Skin.Attachments.Count);
        // Wearing an unknown skin returns false and leaves the attachments unchanged.
        Assert.False(spine.WearClothes(zombie, DaveScene.Asset<Utility.WearSkinData>("Crown", ("NeedSkins", new[] { "crown" }))));
        Assert.Equal(2, skeleton.Skin.Attachments.Count);
        spine.RemoveClothes(zombie, new[] { "hat" });
        // Removing hat leaves only coat's attachment.
        Assert.Equal("coat", Assert.Single(skeleton.Skin.Attachments).Value);

        zombie.GetComponent<UnitZombieControl>().Color = new Color(1, 0, 0, 0.5f);
        // Setting the zombie control's Color tints the whole skeleton, alpha included.
        Assert.Equal(new Color(1, 0, 0, 0.5f), skeleton.GetColor());
    }
}
