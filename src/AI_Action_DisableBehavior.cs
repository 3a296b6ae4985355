/*
 * Behavior-tree action that, when started, disables the behavior tree that owns it.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

public class AI_Action_DisableBehavior : Action {

	public override void OnStart() {
		base.OnStart();
		
		Owner.DisableBehavior();
	}
}
