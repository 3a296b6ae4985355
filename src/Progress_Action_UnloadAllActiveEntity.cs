/*
 * Behavior Designer action in the GameProgress category. It does nothing on start and returns
 * Success on its first update, so the tree moves straight on.
 */
using System.Security.Cryptography;
using BehaviorDesigner.Runtime.Tasks;
using GameMain;
using GARMERO;
using UnityEngine;
using UnityEngine.Serialization;

[TaskCategory("GameProgress")]
public class Progress_Action_UnloadAllActiveEntity : Action
{
    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
