using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// Settings for the 2.5D ground: rays, prefab, spawn point, walk height, map width and wall or
/// ground layer names.
/// </summary>
[CreateAssetMenu(fileName = "GroundLayerData", menuName = "GameMain/GroundLayer/GroundLayerData", order = 1)]
public class GroundLayerData : ScriptDataBase
{
    /// <summary>
    /// 寻找地面的射线逻辑
    /// </summary>
    public RayData FindGroundRay;

    /// <summary>
    /// 判断地面是否为空的射线逻辑
    /// </summary>
    public RayData GroundJudgeIsNullRay;

    public GameObject GroundPrefab;
    
    public Vector3 PlayerSpawnPoint;
    
    /// <summary>
    /// 角色行走高度
    /// </summary>
    public float WalkHeight;

    /// <summary>
    /// 地图宽度
    /// </summary>
    public float MapWidth;

    /// <summary>
    /// 上墙层
    /// </summary>
    public string UpWall;

    /// <summary>
    /// 下墙层
    /// </summary>
    public string DownWall;

    /// <summary>
    /// 左墙层
    /// </summary>
    public string LeftWall;

    /// <summary>
    /// 右墙层
    /// </summary>
    public string RightWall;

    /// <summary>
    /// 地面层
    /// </summary>
    public string Ground;

    /// <summary>
    /// Range on the Z axis in which units may walk.
    /// </summary>
    public Vector2 WalkZRange;
}
