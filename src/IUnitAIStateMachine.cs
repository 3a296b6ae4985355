/*
 * Exposes a BehaviorTree from the BehaviorDesigner runtime through one getter.
 */
using BehaviorDesigner.Runtime;

public interface IUnitAIStateMachine
{
    BehaviorTree GetBehaviorTree();
}
