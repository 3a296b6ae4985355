/*
 * Defines a Behavior Designer action in the GameProgress category that succeeds on its first
 * update. It also defines a shared variable type that carries LevelData between tasks.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine;

[TaskCategory("GameProgress")]
public class SetGameState : Action
{
    public override void OnStart()
    {
    }
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}

[System.Serializable]
public class SharedLevelData : SharedVariable<LevelData>
{
    public override string ToString() => mValue == null ? "null" : mValue.ToString();

    /// <summary>
    /// Lets a LevelData be assigned where a SharedLevelData is expected by wrapping it in a new
    /// shared variable.
    /// </summary>
    public static implicit operator SharedLevelData(LevelData value)
    {
        return new SharedLevelData { mValue = value };
    }
}
