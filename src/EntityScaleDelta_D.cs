/*
 * Data asset holding a minimum and maximum entity scale, defaulting to 0.6 and 1.
 */
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "EntityScaleDelta_D", menuName = "GameMain/UnitData/EntityScaleDelta_D", order = 1)]
public class EntityScaleDelta_D : ScriptDataBase
{
    public float MinScale = 0.6f;
    public float MaxScale = 1f;
}
