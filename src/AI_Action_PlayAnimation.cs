/*
 * Behavior-tree action that plays the named animation through the object's IPlayAnimation at
 * start. It succeeds on its first update without waiting for the clip.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_PlayAnimation : Action
{
    private IPlayAnimation _playAnimation;
    public string animationName;
    public override void OnStart()
    {
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();

        _playAnimation.PlayAnimation(animationName);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
