/*
 * Data asset naming the body part an equipment unit is worn on.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 装备单元的数据: 装在哪个部位
/// </summary>
[CreateAssetMenu(fileName = "UnitEquipMent_D", menuName = "GameMain/UnitData/UnitEquipMent_D", order = 1)]
public class UnitEquipMent_D : ScriptDataBase
{
    public BodyPointType BodyPointPart;
}
