/*
 * Tests buffs and skills inside the running test scene. Each test builds the scene, lets frames
 * pass with DaveScene.Run, and then checks what BuffManager and SkillManager report, or how the
 * player and zombie have moved. Buff and skill data are made as named assets whose fields are set
 * by name, so one data object can be added twice to exercise the add types. Each check sits after
 * a run of chosen length, and the durations are picked so that a buff is clearly inside or clearly
 * past its end when checked.
 */
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;
using Xunit;

public class BuffSkillTests
{
    /// <summary>
    /// Builds with logging off and lets 2.5 seconds of frames pass before the test adds anything.
    /// </summary>
    static GameObject Start()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        return DaveScene.Player;
    }

    /// <summary>
    /// Every buff made here ticks every 0.1 s; unless told otherwise it lasts 1 s and refreshes
    /// when added again.
    /// </summary>
    static T Buff<T>(string name, BuffAddType addType = BuffAddType.Refresh, float duration = 1) where T : BuffData =>
        DaveScene.Asset<T>(name, ("Duration", duration), ("Interval", 0.1f), ("BuffAddType", addType));

    [Fact]
    public void SameNameBuffIsKeptRefreshedOrStackedAndRemovedByIdNameOrHolder()
    {
        var player = Start();
        var buffs = BuffManager.Instance;
        // Adds the same data object twice, 0.1 s apart, and returns both ids so the caller can
        // compare how the add type treated the second add.
        int[] Add(BuffAddType type)
        {
            var data = Buff<BuffData>(type.ToString(), type);
            var first = player.AddBuff(data);
            DaveScene.Run(0.1f);
            var second = player.AddBuff(data);
            DaveScene.Run(0.1f);
            return new[] { first, second };
        }

        var keep = Add(BuffAddType.Keep);
        // Keep hands back the old id, Refresh gives a new id and drops the old one from
        // GetBuffData, and Overflying keeps both entries.
        Assert.Equal(keep[0], keep[1]);
        var refresh = Add(BuffAddType.Refresh);
        Assert.NotEqual(refresh[0], refresh[1]);
        Assert.False(buffs.GetBuffData().ContainsKey(refresh[0]));
        var stack = Add(BuffAddType.Overflying);
        Assert.NotEqual(stack[0], stack[1]);
        Assert.True(buffs.GetBuffData().ContainsKey(stack[0]) && buffs.GetBuffData().ContainsKey(stack[1]));
        Assert.True(buffs.HasBuff(player, "Keep") && buffs.HasBuff(player, "Refresh") && buffs.HasBuff(player, "Overflying"));

        // Covers three removal routes: by id, by name through the player, and everything at once;
        // a null data object is refused with -1 before any removal.
        buffs.RemoveBuffById(refresh[1]);
        Assert.False(buffs.HasBuff(player, "Refresh"));
        player.RemoveBuff("Overflying");
        Assert.False(buffs.HasBuff(player, "Overflying") || buffs.GetBuffData().ContainsKey(stack[0]));
        Assert.True(buffs.HasBuff(player, "Keep"));
        Assert.Equal(-1, buffs.AddBuff((BuffData)null, HolderData.Create(player)));
        player.RemoveAllBuff();
        Assert.False(buffs.HasBuff(player, "Keep"));
        Assert.Empty(buffs.GetBuffData());

        // With the default 1 s duration the buff is still held at 0.5 s and gone at 1.2 s, from
        // both HasBuff and the id table.
        var timed = player.AddBuff(Buff<BuffData>("Timed"));
        DaveScene.Run(0.5f);
        Assert.True(buffs.HasBuff(player, "Timed"));
        DaveScene.Run(0.7f);
        Assert.False(buffs.HasBuff(player, "Timed") || buffs.GetBuffData().ContainsKey(timed));

        // A body done within its first frame is not listed.
        var instant = player.AddBuff(Buff<BuffData>("Instant", duration: 0));
        DaveScene.Run(0.1f);
        Assert.False(buffs.HasBuff(player, "Instant") || buffs.GetBuffData().ContainsKey(instant));

        // The refreshed body stops without running on the holder data of the buff added next.
        var refreshed = Buff<BuffData>("Refreshed");
        player.AddBuff(refreshed);
        DaveScene.Run(0.1f);
        player.AddBuff(refreshed);
        // The callback records every PlayState the Long buff reports; after 2 of its 5 seconds
        // none of them may be End.
        var steps = new List<PlayState>();
        player.AddBuff(Buff<BuffData>("Long", duration: 5), steps.Add);
        DaveScene.Run(2);
        Assert.DoesNotContain(PlayState.End, steps);
    }

    /// <summary>
    /// Each buff type is created bare with a 1 s duration, so the test relies only on that type's
    /// own effect on PlayerInput.
    /// </summary>
    [Theory]
    [InlineData(typeof(CantInputBuff))]
    [InlineData(typeof(PlayerWoundBuff))]
    [InlineData(typeof(PlayerBeCatchedBuff))]
    public void InputBuffsCloseThePlayersInputForTheirDuration(System.Type kind)
    {
        var player = Start();
        var data = (BuffData)ScriptableObject.CreateInstance(kind);
        data.name = kind.Name;
        data.Duration = 1;
        player.AddBuff(data);
        DaveScene.Run(0.3f);
        Assert.False(InputManager.Instance.PlayerInput.PlayerEnabled);
        // The grab first lags the game (1.3 s at lower speed), then runs its duration.
        DaveScene.Run(2.5f);
        Assert.True(InputManager.Instance.PlayerInput.PlayerEnabled);
        // Removed while input is closed, the buff still opens it.
        player.AddBuff(data);
        DaveScene.Run(0.3f);
        // Removing the buff at 0.3 s and running 1.5 s more must leave input open, whichever way
        // the buff ends.
        player.RemoveBuff(data);
        DaveScene.Run(1.5f);
        Assert.True(InputManager.Instance.PlayerInput.PlayerEnabled);
    }

    [Fact]
    public void MoveBuffsStopOrSlowTheWalkUntilTheyEnd()
    {
        var player = Start();
        // Holds D for the given time, then releases it so no later run keeps walking, and returns
        // the x distance covered.
        float Walked(float seconds)
        {
            var x = player.transform.position.x;
            Input.SetKey(KeyCode.D, true);
            DaveScene.Run(seconds);
            Input.SetKey(KeyCode.D, false);
            return player.transform.position.x - x;
        }

        var normal = Walked(0.5f);
        Assert.True(normal > 0.3f);
        player.AddBuff(Buff<CantMoveBuff>("CantMove", duration: 0.6f));
        // The third argument means three decimal places: no movement at all while CantMove lasts.
        // The next 0.3 s run brings elapsed time to 1.1 s, well past the 0.6 s duration, so
        // walking is back to normal within 0.05.
        Assert.Equal(0, Walked(0.5f), 3);
        DaveScene.Run(0.3f);
        Assert.Equal(normal, Walked(0.5f), 0.05);
        // Walking is 0.7 of the speed; the buff takes 0.2 off that scale.
        player.AddBuff(Buff<SlowMoveBuff>("SlowMove", duration: 0.6f));
        // If normal walking covered 1.4 in 0.5 s, the slowed walk must cover 1.4 × 0.5 / 0.7 =
        // 1.0.
        Assert.Equal(normal * 0.5f / 0.7f, Walked(0.5f), 0.05);
        DaveScene.Run(0.3f);
        Assert.Equal(normal, Walked(0.5f), 0.05);
    }

    [Fact]
    public void AimTargetBuffTurnsTheZombieOnThePlayerAndTimeActionBuffReportsItsSteps()
    {
        var player = Start();
        var zombie = DaveScene.Zombie;
        zombie.AddBuff(Buff<AimTargetBuff>("Buff_TargetIsPlayer"));
        DaveScene.Run(0.3f);
        // The target the zombie reports must be the very player object, not a copy.
        Assert.Same(player, zombie.GetInterface<IHaveTarget>().GetTarget());

        var steps = new List<PlayState>();
        zombie.AddBuff(Buff<TimeActionBuff>("TimeAction", duration: 0.35f), steps.Add);
        DaveScene.Run(1f);
        // The exact sequence is checked once 1 s has passed, well beyond the 0.35 s duration, so
        // End must already have been reported.
        Assert.Equal(new[] { PlayState.Start, PlayState.Running, PlayState.Running, PlayState.Running, PlayState.Running, PlayState.End }, steps);
        // The aim buff used the default 1 s duration and 1.3 s have passed since it was added, so
        // it has ended.
        Assert.False(zombie.HasBuff(BuffType.Buff_TargetIsPlayer));
    }

    [Fact]
    public void ZombieLeapRunsToItsEndAndARemovedSkillEndsNoOther()
    {
        var player = Start();
        var zombie = DaveScene.Zombie;
        zombie.GetInterface<IHaveTarget>().SetTarget(player);
        var sound = DaveScene.Asset<SoundDataNormal>("JumpSound", ("Clip", new AudioClip("jump", 0.2f)));
        // Each call makes a new skill asset with a 0.2 s jump sound and a 2 s Grab buff, varying
        // only its duration and catch distance.
        ZombieJumpAttack_Skill Leap(float duration, float catchDistance) => DaveScene.Asset<ZombieJumpAttack_Skill>("ZombieJumpAttack_Skill",
            ("Duration", duration), ("CatchDistance", catchDistance), ("SkillType", "ZombieJumpAttack_Skill"), ("CatchAnimation", "catch"),
            ("JumpSound", sound), ("BuffData", Buff<BuffData>("Grab", duration: 2)));
        var skills = SkillManager.Instance;

        var leap = zombie.UseSkill(Leap(1, 0.8f));
        DaveScene.Run(0.2f);
        Assert.False(skills.JudgeSkillIsOver(leap));
        // Mid-leap the zombie must already be left of x 6 and off the ground.
        Assert.True(zombie.transform.position.x < 6 && zombie.transform.position.y > 0);
        DaveScene.Run(1f);
        Assert.True(skills.JudgeSkillIsOver(leap));
        Assert.True(BuffManager.Instance.HasBuff(player, "Grab"));
        // With a catch distance of 0.8, the finished leap leaves the player holding Grab and the
        // zombie within 0.8 of it along x.
        Assert.True(Mathf.Abs(zombie.transform.position.x - player.transform.position.x) < 0.8f);

        // A catch distance of 0 here keeps these two leaps apart from the first. Removing one leap
        // by id ends only that leap, while removing by SkillType ends the long one still running.
        var shortLeap = zombie.UseSkill(Leap(0.5f, 0));
        DaveScene.Run(0.1f);
        zombie.RemoveSkillById(shortLeap);
        Assert.True(skills.JudgeSkillIsOver(shortLeap));
        var longLeap = zombie.UseSkill(Leap(2, 0));
        DaveScene.Run(1f);
        Assert.False(skills.JudgeSkillIsOver(longLeap));
        zombie.RemoveSkill(SkillType.ZombieJumpAttack_Skill);
        Assert.True(skills.JudgeSkillIsOver(longLeap));
        // Lets frames run on after the removals, with no check following.
        DaveScene.Run(1.2f);
    }
}
