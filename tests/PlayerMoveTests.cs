/*
 * Checks player movement in the built scene: walk and run speed with the z clamp, facing the
 * mouse, rushing, lying down, jumping, and ControllWrapper's open and close switches. Keys are
 * held through Input.SetKey while DaveScene.Run advances time. Distances are checked against
 * ranges built from speed times time. Tests that need animation flow rebind the animator with
 * PlayerScene.Animate, attaching the behaviour under test to a state.
 */
using GARMERO.Combat;
using UnityEngine;
using Xunit;
using static PlayerScene;

public class PlayerMoveTests
{
    [Fact]
    public void OrderMoveWalksAtSevenTenthsRunsAtFullSpeedAndKeepsZInRange()
    {
        var p = Start();
        var x = p.transform.position.x;
        // D for 1 s covers 3 * 0.7 = 2.1. LeftShift then gives the full 3, and W for 1 s pushes z
        // to the limit of 2 and no further.
        Input.SetKey(KeyCode.D, true);
        DaveScene.Run(1);
        Assert.InRange(p.transform.position.x - x, 2.0f, 2.2f); // MaxMoveSpeed 3 * 0.7
        x = p.transform.position.x;
        Input.SetKey(KeyCode.LeftShift, true);
        DaveScene.Run(1);
        Assert.InRange(p.transform.position.x - x, 2.9f, 3.1f);
        Input.SetKey(KeyCode.W, true);
        DaveScene.Run(1);
        Assert.Equal(2f, p.transform.position.z); // WalkZRange (-2, 2)
    }

    [Fact]
    public void PlayerFacesTheMouseFlippingAtMostOncePerTenthSecond()
    {
        var flip = Start().GetInterface<IFlipAble>();
        DaveScene.Run(0.2f, () => Mouse(3));
        Assert.Equal(1, flip.GetFace());
        // After the turn left at 0.25 s, 0.05 s with the mouse right leaves the face at -1; only
        // 0.1 s more turns it back.
        DaveScene.Run(0.05f, () => Mouse(-3));
        Assert.Equal(-1, flip.GetFace());
        DaveScene.Run(0.05f, () => Mouse(3));
        Assert.Equal(-1, flip.GetFace());
        DaveScene.Run(0.1f, () => Mouse(3));
        Assert.Equal(1, flip.GetFace());
    }

    [Fact]
    public void RushDashesTheFacingWayStealthedUntilItsTimeAndWaitsForCooldown()
    {
        var p = Start();
        var rush = p.GetInterface<IRushAble>();
        // Rush input reaches the player only after RushOpen on an added ControllWrapper.
        p.AddComponent<ControllWrapper>().RushOpen();
        DaveScene.Run(0.2f, () => Mouse(-3));
        var x = p.transform.position.x;
        Input.SetKey(KeyCode.F, true);
        DaveScene.Run(0.1f, () => Mouse(-3));
        Assert.True(rush.IsRushing());
        // While rushing the player is in the Stealth camp, and back in Player once the rush ends.
        Assert.Equal(CampType.Stealth, GameEntry.CombatManager.GetCampType(p));
        DaveScene.Run(0.2f, () => Mouse(-3));
        Assert.False(rush.IsRushing());
        Assert.Equal(CampType.Player, GameEntry.CombatManager.GetCampType(p));
        Assert.InRange(x - p.transform.position.x, 4f, 5.5f); // 8 * 3 a second for 0.2 s, to the left
        Input.SetKey(KeyCode.F, false);
        DaveScene.Run(0.1f);
        // Pressing F again 0.2 s after the rush ended, inside the 1 s cooldown, starts no rush.
        Input.SetKey(KeyCode.F, true);
        DaveScene.Run(0.1f);
        Assert.False(rush.IsRushing()); // rushCd 1 s
    }

    [Fact]
    public void RushOverStateEndsTheRushWhenLeft()
    {
        var p = Start();
        // BeginRush plays "rush", whose RushOver behaviour ends the rush when the animator leaves
        // it for idle.
        var animator = Animate(("idle", null), ("rush", State<State_Player_RushOver>()));
        var rush = p.GetInterface<IRushAble>();
        DaveScene.Run(0.1f);
        Assert.True(rush.BeginRush());
        DaveScene.Run(0.05f);
        Assert.True(animator.Plays("rush"));
        Assert.True(rush.IsRushing());
        p.GetInterface<IPlayAnimation>().PlayAnimation("idle");
        DaveScene.Run(1 / 60f);
        Assert.False(rush.IsRushing());
    }

    [Fact]
    public void SquatInputLiesDownAndGetsUp()
    {
        Start();
        var animator = Animate(("stand", State<State_Player_OrderLie>()), ("lie", State<State_Player_OrderLieUp>()));
        // The states switch on the bool "lie": holding LeftControl sets it, and releasing clears
        // it.
        animator.runtimeAnimatorController.AddTransition("stand", "lie", AnimatorCondition.If("lie"));
        animator.runtimeAnimatorController.AddTransition("lie", "stand", AnimatorCondition.IfNot("lie"));
        DaveScene.Run(0.1f);
        Input.SetKey(KeyCode.LeftControl, true);
        DaveScene.Run(0.1f);
        Assert.True(animator.GetBool("lie"));
        Assert.True(animator.Plays("lie"));
        Input.SetKey(KeyCode.LeftControl, false);
        DaveScene.Run(0.1f);
        Assert.False(animator.GetBool("lie"));
        Assert.True(animator.Plays("stand"));
    }

    [Fact]
    public void JumpRisesWithStickXCancelFallsAndLandingPlaysTheGroundAnimation()
    {
        var p = Start();
        // Landing in jumpfall plays the state named by onGroundName, here "jumpdown".
        var animator = Animate(("idle", null), ("jumpup", State<State_Player_JudgeCancelFall>()),
            ("jumpfall", DaveScene.Set(State<State_Entity_JumpIsArriveGround>(), "onGroundName", "jumpdown")), ("jumpdown", null));
        var jump = p.GetInterface<IJumpAble>();
        p.AddComponent<ControllWrapper>().JumpOpen();
        var start = p.transform.position;
        Input.SetKey(KeyCode.D, true);
        Input.SetKey(KeyCode.Space, true);
        DaveScene.Run(0.1f);
        Assert.False(jump.IsOnGround());
        Assert.True(animator.Plays("jumpup"));
        Assert.True(p.transform.position.y > start.y);
        // Releasing Space early cancels the rise: jumpup's behaviour moves to jumpfall with a fall
        // speed of 0 or less.
        Input.SetKey(KeyCode.Space, false);
        DaveScene.Run(0.1f);
        Assert.False(jump.IsOnGround());
        Assert.True(animator.Plays("jumpfall"));
        Assert.True(jump.GetFallSpeed() <= 0);
        DaveScene.Run(0.4f);
        Assert.True(jump.IsOnGround());
        Assert.Equal(start.y, p.transform.position.y);
        Assert.True(animator.Plays("jumpdown"));

        // Full jump: 0.5 s in the air at 0.13 * jumpSpeed 10 on x.
        start = p.transform.position;
        Input.SetKey(KeyCode.Space, true);
        DaveScene.Run(0.6f);
        // 0.5 s * 0.13 * 10 = 0.65, within 0.55 to 0.75, with D still held.
        Assert.InRange(p.transform.position.x - start.x, 0.55f, 0.75f);
    }

    [Fact]
    public void ControllWrapperReachesMovementOnlyWhileItsHandlersAreOpen()
    {
        var p = Start();
        Animate(("idle", null), ("jumpup", null), ("jumpfall", null), ("jumpdown", null), ("rush", null));
        var w = p.AddComponent<ControllWrapper>();
        var jump = p.GetInterface<IJumpAble>();
        var rush = p.GetInterface<IRushAble>();
        var x = p.transform.position.x;
        Input.SetKey(KeyCode.D, true);
        // OrderMove runs each frame as the Run callback, giving the same 2.1 walk.
        DaveScene.Run(1, w.OrderMove);
        Assert.InRange(p.transform.position.x - x, 2.0f, 2.2f);

        // Opening and then closing jump and rush leaves both off, so Space and F do nothing.
        w.JumpOpen();
        w.JumpClose();
        w.RushOpen();
        w.RushClose();
        Input.SetKey(KeyCode.Space, true);
        Input.SetKey(KeyCode.F, true);
        DaveScene.Run(0.1f);
        Assert.True(jump.IsOnGround());
        Assert.False(rush.IsRushing());

        // No jump during a rush.
        Input.SetKey(KeyCode.Space, false);
        DaveScene.Run(0.1f);
        // With jump open but a rush begun, Space still leaves the player on the ground.
        w.JumpOpen();
        rush.BeginRush();
        Input.SetKey(KeyCode.Space, true);
        DaveScene.Run(1 / 60f);
        Assert.True(jump.IsOnGround());
    }
}
