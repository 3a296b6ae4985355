/*
 * Asset holding an array of Behavior Designer external behaviors, named as entry behaviors.
 */
using BehaviorDesigner.Runtime;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "UnitAiStateMachineData", menuName = "GameMain/UnitData/AI/" + nameof(UnitAiStateMachineData), order = 1)]
public class UnitAiStateMachineData : ScriptDataBase
{
    public ExternalBehavior[] EntryBehaviors;
}
