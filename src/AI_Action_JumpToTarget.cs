/*
 * Behavior-tree action that declares no members, so the base Action behavior applies unchanged.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_JumpToTarget : Action
{
}
