using UnityEngine;
using GARMERO.GameProgress;

/// <summary>
/// Logic相机数据
/// </summary>
[CreateAssetMenu(fileName = "LogicCameraData", menuName = "GARMEROFrame/EntityData/Camera/LogicCameraData", order = 1)]
public class LogicCameraData : ScriptDataBase
{
    /// <summary>
    /// 出生时的相机范围预制体
    /// </summary>
    public GameObject CameraRangePrefab;
    /// <summary>
    /// 出生时的像机位置
    /// </summary>
    public Vector3 CameraSpawnPos;
    /// <summary>
    /// 出生时的像机欧拉角
    /// </summary>
    public Vector3 CameraSpawnEuler;
    /// <summary>
    /// 出生时的相机边界中心位置
    /// </summary>
    public Vector3 RangeCenter;
    /// <summary>
    /// 出生时相机盒子尺寸
    /// </summary>
    public Vector3 RangeSize;
    /// <summary>
    /// 最大正交尺寸
    /// </summary>
    public float OrthoSize = 3.4f;
    /// <summary>
    /// 焦点速度
    /// </summary>
    public float FocosSpeed = 0.1f;
}
