/*
 * Trigger data asset with no members beyond its TriggerData base.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "LookEyeTrigger", menuName = "GameMain/Trigger/LookEyeTrigger", order = 1)]
public class LookEyeTrigger_D : TriggerData
{
}
