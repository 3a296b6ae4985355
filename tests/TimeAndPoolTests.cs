/*
 * Checks the timeline's timed actions (completion, periodic updates, kill, unscaled time and kills
 * made during a pass), that leaving the scene kills pending actions and cancels only the scene
 * token, and three pools: logic objects, ScriptableObjects and IReference instances. Pooled, Note
 * and Ref are the smallest types each pool accepts. Pooled exposes an injected field so
 * re-injection on reuse can be seen, and Ref's Clear resets N so a release can be observed.
 */
using System.Collections.Generic;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using VContainer;
using Xunit;
using static StartTests;

public class TimeAndPoolTests
{
    public class Pooled : Logic
    {
        /// <summary>
        /// The logic pool fills this through VContainer; nulling it before a return shows whether a
        /// reused object is injected again.
        /// </summary>
        [Inject] public TimeLineManager TimeLine;
    }

    public class Note : ScriptDataBase
    {
        public int N;
    }

    class Ref : IReference
    {
        public int N;
        /// <summary>
        /// The reference pool is expected to call this on release, which is why N reads 0 after
        /// Release.
        /// </summary>
        public void Clear() => N = 0;
    }

    [Fact]
    public void TimingActionsCompleteUpdateOnTheirIntervalAndKill()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
        var log = new List<string>();
        int updates = 0;
        // A one-second action with a 0.25 s update interval ends with four updates in total, then
        // runs its complete action before its kill action.
        TimeLineManager.AddTimingAction(1, () => log.Add("done"), _ => updates++, () => log.Add("kill"), interval: 0.25f);
        var killed = TimeLineManager.AddTimingAction(0.5f, () => log.Add("never"), killAction: () => log.Add("killed"));
        TimeLineManager.AddTimingAction(0.5f, () => log.Add("unscaled"), isNoScale: true);
        DaveScene.Run(0.3f);
        TimeLineManager.KillTimingAction(killed);
        // A second kill of the same handle is expected to do nothing, so "killed" is logged only
        // once.
        TimeLineManager.KillTimingAction(killed);
        Assert.Equal(new[] { "killed" }, log);
        Time.timeScale = 0;
        // With timeScale at 0, the scaled actions stay frozen for these 0.3 s, while the unscaled
        // 0.5 s action completes on real time.
        DaveScene.Run(0.3f);
        Time.timeScale = 1;
        Assert.Equal(new[] { "killed", "unscaled" }, log);
        Assert.Equal(2, updates);
        DaveScene.Run(0.75f);
        Assert.Equal(new[] { "killed", "unscaled", "done", "kill" }, log);
        Assert.Equal(4, updates);

        // A complete that kills an action listed before it leaves the pass going on: the other
        // timer due in that frame completes in it.
        TimeLineManager.AddTimingAction(0.2f, () => log.Add("other"));
        var first = TimeLineManager.AddTimingAction(5, () => log.Add("never"), killAction: () => log.Add("first killed"));
        TimeLineManager.AddTimingAction(0.2f, () => TimeLineManager.KillTimingAction(first));
        // The callback checks the log after each frame: "first killed" and "other" must appear in
        // the same frame, or the pass stopped after the kill.
        DaveScene.Run(0.3f, () => Assert.Equal(log.Contains("first killed"), log.Contains("other")));
        Assert.Equal(new[] { "killed", "unscaled", "done", "kill", "first killed", "other" }, log);
    }

    [Fact]
    public void ARushEndingOnItsTimerKeepsTheOtherTimers()
    {
        var rush = PlayerScene.Start().GetInterface<IRushAble>();
        Assert.True(rush.BeginRush());
        var done = 0;
        TimeLineManager.AddTimingAction(0.5f, () => done++);
        DaveScene.Run(0.6f);
        // After 0.6 s the rush has ended on its own timer, and the separate 0.5 s action has still
        // completed once.
        Assert.False(rush.IsRushing());
        Assert.Equal(1, done);
    }

    [Fact]
    public void LeavingTheSceneKillsPendingActionsAndCancelsSceneTokens()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
        var log = new List<string>();
        TimeLineManager.AddTimingAction(1, () => log.Add("done"), killAction: () => log.Add("kill"));
        // Both tokens are fetched before the restart. Afterwards the old scene token is cancelled,
        // the main token is not, and a new NowScene token is returned uncancelled.
        var scene = GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene);
        var main = GlobalCancel.GetTocken(GlobalCancel.TockenType.Main);
        LevelManager.Instance.Restart();
        DaveScene.Run(1.5f);
        Assert.Equal(new[] { "kill" }, log);
        Assert.True(scene.IsCancellationRequested);
        Assert.False(main.IsCancellationRequested);
        Assert.False(GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene).IsCancellationRequested);
    }

    [Fact]
    public void LogicPoolReusesInjectsReturnsLateOnceAndEmptiesOnSceneExit()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(0.1f);
        var logic = LogicManager.Instance;
        var prefab = Prefab("Pooled", typeof(Pooled));
        var a = logic.ShowLogic(null, prefab);
        var b = logic.ShowLogic(null, prefab, Vector3.one);
        Assert.NotSame(a, b);
        a.GetComponent<Pooled>().TimeLine = null;
        // Returning an object deactivates it, and the next ShowLogic of the same prefab hands it
        // back at the new position with its fields injected again.
        logic.BackToLogicPool(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, logic.ShowLogic(null, prefab, Vector3.up));
        Assert.NotNull(a.GetComponent<Pooled>().TimeLine);
        Assert.Equal(Vector3.up, a.transform.position);

        // A delayed return of 0.5 s leaves the object active at 0.3 s and inactive by 0.6 s.
        logic.BackToLogicPool(a, 0.5f);
        DaveScene.Run(0.3f);
        Assert.True(a.activeSelf);
        DaveScene.Run(0.3f);
        Assert.False(a.activeSelf);
        // Returning an object that is already pooled must not add it twice; otherwise the two
        // shows below would get the same instance.
        logic.BackToLogicPool(a);
        Assert.NotSame(logic.ShowLogic(null, prefab), logic.ShowLogic(null, prefab));

        // The prefab has a RectTransform, and ShowUILogic parents the copy under the UI form
        // parent rather than the scene root.
        var ui = logic.ShowUILogic(null, Prefab("Panel", typeof(RectTransform), typeof(Pooled)));
        Assert.Same(GameEntry.ImportantEntityManager.UIFormParent.transform, ui.transform.parent);
        logic.ShowLogic(null, prefab);
        // A restart is expected to deactivate every logic object still shown, including b, the UI
        // copy and the one shown just before.
        LevelManager.Instance.Restart();
        DaveScene.Run(0.1f);
        Assert.False(b.activeSelf);
        Assert.False(ui.activeSelf);
    }

    [Fact]
    public void ScriptableObjectAndReferencePoolsReuseByType()
    {
        DaveScene.Build(debug: false);
        var so = GameEntry.ScriptableObjectManager;
        var template = ScriptableObject.CreateInstance<Note>();
        // Spawn returns a new Note copied from the template. After a release, the next spawn
        // reuses it; with the pool then empty, a further spawn makes a new one.
        var n = so.Spawn(template);
        Assert.NotSame(template, n);
        Assert.IsType<Note>(n);
        so.Release(n);
        Assert.Same(n, so.Spawn(template));
        Assert.NotSame(n, so.Spawn(template));

        var r = ReferencePool.Acquire<Ref>();
        r.N = 3;
        ReferencePool.Release(r);
        // The double release must leave r in the pool once only: the first Acquire returns it, the
        // second makes a new Ref.
        ReferencePool.Release(r);
        Assert.Equal(0, r.N);
        Assert.Same(r, ReferencePool.Acquire<Ref>());
        Assert.NotSame(r, ReferencePool.Acquire<Ref>());
    }
}
