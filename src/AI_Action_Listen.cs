/*
 * Behavior-tree action that, while running, logs each listen event from the object's IListenAble
 * and makes the event's speaker the current target. It never finishes and unsubscribes in OnEnd.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("Ai")]
public class AI_Action_Listen : Action
{
    IListenAble _listenAble;
    IHaveTarget _ihaveTarget;
    public override void OnStart()
    {
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _listenAble = gameObject.GetInterface<IListenAble>();
        _listenAble.OnListen += Onlisten;
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _listenAble.OnListen -= Onlisten;
    }

    void Onlisten(OnListenEvent listenEvent)
    {
        Debug_M.Log($"listenEvent.Speaker:{listenEvent.Speaker}");
        _ihaveTarget.SetTarget(listenEvent.Speaker);
    }


}
