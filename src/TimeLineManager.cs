/*
 * Runs a list of TimeAction timers on each Tick. AddTimingAction registers a timer and returns its
 * ID, KillTimingAction cancels one by ID, and scene or game exit kills them all. Initialize must
 * run before any action is added, since it creates the lists. A timer that reaches BeginTime plus
 * DurationTime is removed; its completion callback runs during the pass and its kill callback
 * after the pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TimeLineManager", menuName = "GARMEROFrame/Manager/" + nameof(TimeLineManager), order = 1)]
public class TimeLineManager : ManagerBase<TimeLineManager>
{
    private List<TimeAction> updateActions;


    private List<TimeAction> actionsToRemove;

    int runcount;
    static public int AddTimingAction(float time, Action complateAction = null,Action<TimeAction> updateAction = null, Action killAction = null, bool isNoScale = false, float? interval = null)
    {
        // AddTimingAction takes updateAction before killAction, while Create takes killAction
        // first; this call passes them in Create's order.
        TimeAction action = TimeAction.Create(time, complateAction, killAction, updateAction, isNoScale, interval);
        ManagerBase<TimeLineManager>.Instance.updateActions.Add(action);
        return action.ID;
    }
    static public void KillTimingAction(int id)
    {
        // Negative IDs are rejected with a warning; an ID not in the list is ignored silently.
        if (id < 0)
        {
            Debug_M.LogWorning($"移除Timeaction,但ID不对:{id}");
            return;
        }
        for (int i = 0; i < ManagerBase<TimeLineManager>.Instance.updateActions.Count; i++)
        {
            if (ManagerBase<TimeLineManager>.Instance.updateActions[i].ID == id)
            {
                // Killing runs only the kill callback, never the completion callback.
                ManagerBase<TimeLineManager>.Instance.updateActions[i].KillAction?.Invoke();
                ManagerBase<TimeLineManager>.Instance.updateActions.RemoveAt(i);
                Debug_M.Log($"Timeaction移除,:{id}");
                break;
            }
        }
    }
    public void ClearAllTimeActions()
    {
        foreach (TimeAction action in updateActions)
        {
            action.KillAction?.Invoke();
            action.Release();
        }
        updateActions?.Clear();
    }
    private void RunTimeActions(List<TimeAction> actions)
    {
        float nowtime = Time.time;
        float nowUnscaleTime = Time.unscaledTime;
        if (actions == null)
        { return; }
        // The pass walks a copy backwards, so a callback may add or kill actions; one killed during
        // the pass is skipped, and one added is not visited until the next tick.
        var pass = actions.ToArray();
        for (int i = pass.Length - 1; i >= 0; i--)
        {
            TimeAction action = pass[i];
            if (!actions.Contains(action))
            {
                continue;
            }
            // Example: a scaled action added at time 10 with duration 3 completes on the first
            // tick where Time.time is 13 or later.
            if ((action.IsNoScale ? nowUnscaleTime : nowtime) >= action.BeginTime + action.DurationTime)
            {
                actions.Remove(action);
                action.CompalateAction?.Invoke();
                actionsToRemove.Add(action);
            }
            else
            {
                // With no interval, Update runs on every tick until completion.
                if (!action.Interval.HasValue)
                {
                    action.Update?.Invoke(action);
                    continue;
                }
                if ((action.IsNoScale ? nowUnscaleTime : nowtime) >= action.NextRunTime)
                {
                    action.Update?.Invoke(action);
                    // With an interval of 0.5 and an update at 12.2, the next update is due at
                    // 12.7.
                    action.NextRunTime = action.IsNoScale ? Time.unscaledTime + action.Interval.Value : Time.time + action.Interval.Value;
                }
            }
        }
        // Completed actions also get their kill callback, after every completion of this pass has
        // run.
        for (int i = 0; i < actionsToRemove.Count; i++)
        {
            actionsToRemove[i].KillAction?.Invoke();
        }
        actionsToRemove.Clear();
    }

    public override void Tick()
    {
        RunTimeActions(updateActions);
    }

    public override void Initialize()
    {
        base.Initialize();
        updateActions = new List<TimeAction>();
        actionsToRemove = new List<TimeAction>();
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        ClearAllTimeActions();
    }

    public override void OnQuitGame()
    {
        ClearAllTimeActions();
        // After this the list is null, and RunTimeActions returns at once.
        updateActions = null;
    }

}
