/*
 * Behavior-tree action that starts JumpSkill on its own object and keeps the returned skill id. It
 * succeeds once SkillManager reports that this skill is over.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Object = UnityEngine.Object;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_JumpToPoint : Action
{
    public SharedVector3 DirectionTarget;
    public SharedGameObject InstanceTarget;
    public SkillData JumpSkill;
    int jumpSkillId;
    float canJudgeTime = 0.1f;


    public override void OnStart()
    {
        base.OnStart();

        // This id is the only link to the jump being waited on; it is replaced on each start.
        jumpSkillId = gameObject.UseSkill(JumpSkill);
    }

    public override TaskStatus OnUpdate()
    {


        if (SkillManager.Instance.JudgeSkillIsOver(jumpSkillId))
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;

    }
}
