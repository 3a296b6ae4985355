using UnityEngine;
using GARMERO.GameProgress;

/// <summary>
/// 单位移动数据
/// </summary>
[CreateAssetMenu(fileName = "UnitMoveData", menuName = "GameMain/EntityData/UnitMove/UnitMoveData", order = 1)]
public class UnitMoveData : ScriptDataBase
{
    /// <summary>
    /// 最大移动速度（每秒）
    /// </summary>
    public float MaxMoveSpeed = 1;
}
