/*
 * Drives the scene camera as a singleton. OnShow spawns a pooled range box from CameraData, places
 * the camera, and binds the Cinemachine confiner to the box. It also creates a trigger whose enter
 * and exit callbacks hide and show shelters. Every frame, Update eases the confiner damping toward
 * zero and the lens size toward the current target, and manually updates the brain. It then raises
 * OnCameraUpdate and moves the trigger to the camera. FocosArea and ClearFocos swap the bounding
 * volume, damping and target size, and OnHide returns the trigger and box to their pools. The
 * shake methods forward data values, with optional overrides, to CameraShake.ShakeAll.
 */
using UnityEngine;
using GameMain;
using Cinemachine;
using GARMERO;
using Selrinor;
using GARMERO.Item;

public class Logic_Camera : LogicSingleton<Logic_Camera>, ICamera
{
    public CinemachineVirtualCamera CinemachineVirtualCamera { get; private set; }
    public CinemachineBrain CinemachineBrain { get; private set; }
    //Data
    [SerializeField]
    public LogicCameraData CameraData;
    [SerializeField]
    private CameraShakeData[] shakeDatas;
    CinemachineConfiner CinemachineConfiner;
    public Camera Camera;
    /// <summary>
    /// 相机运作的范围
    /// </summary>
    BoxCollider _cameraRange;
    /// <summary>
    /// 相机正交尺寸
    /// </summary>
    float _orthoSize;
    /// <summary>
    /// 相机更新时执行的方法
    /// </summary>
    public event System.Action OnCameraUpdate;

    public TriggerData TriggerData;
    /// <summary>
    /// Created in OnShow and returned in OnHide. TriggerFollowCamera null-checks it because Update
    /// can run while it is absent.
    /// </summary>
    ITriggerObj _triggerObj;
    protected override void OnInit()
    {
        Camera = GetComponent<Camera>();
        CinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
        CinemachineBrain = GetComponent<CinemachineBrain>();
        CinemachineConfiner = gameObject.GetComponent_C<CinemachineConfiner>();
    }

    protected override void OnShow()
    {
        Debug_M.Log("Logic_Camera show");
        // A fresh box comes from the pool on each show and goes back in OnHide. FocosArea and
        // ClearFocos depend on it being set.
        _cameraRange =  GameEntry.ObjectPoolManager.SpawnObject(CameraData.CameraRangePrefab).GetComponent<BoxCollider>();
        //初始化摄像机范围
        _cameraRange.center = CameraData.RangeCenter;
        _cameraRange.size = CameraData.RangeSize;
        //初始化摄像机坐标和欧拉角
        transform.position = CameraData.CameraSpawnPos;
        transform.eulerAngles = CameraData.CameraSpawnEuler;
        //初始化摄像机限制范围
        CinemachineConfiner.m_BoundingVolume = _cameraRange;
        //初始化范围
        _orthoSize = CameraData.OrthoSize;
        // The mask has only layer 22 set, so only objects on that layer reach the shelter
        // callbacks.
        _triggerObj = TriggerData.CreateTrigger(transform.position, 1, 
            (LayerMask)(1 << 22), "FindShelterTrigger");
        _triggerObj.SubTriggerCallBack(FindShelter);
        _triggerObj.SubExitTriggerCallBack(ExitShelter);
    }

    protected override void OnHide()
    {
        TriggerData.BackToPool(_triggerObj);
        if(_cameraRange != null)
        {
            GameEntry.ObjectPoolManager.BackToPool(_cameraRange.gameObject);
            _cameraRange = null;
        }
    }
    /// <summary>
    /// 找到阴影掩体，显示阴影
    /// </summary>
    /// <param name="trigger"></param>
    void FindShelter(GameObject trigger)
    {
        if (trigger.TryGetInterface<IShelter>(out var shelter))
        {
            shelter.Hide();
        }
    }
    /// <summary>
    /// 离开阴影掩体
    /// </summary>
    /// <param name="exitTrigger"></param>
    void ExitShelter(GameObject exitTrigger)
    {
        if(exitTrigger.TryGetInterface<IShelter>(out var shelter))
        {
            shelter.Show();
        }
    }
    /// <summary>
    /// 触发器时机跟随相机
    /// </summary>
    void TriggerFollowCamera()
    {
        // The player position is read every frame before the null check. The trigger's direction
        // is the vector from the camera to the player.
        var direction = Logic_Player.GO.transform.position - transform.position;
        if(_triggerObj != null)
        {
            _triggerObj.GetGameObject().transform.position = transform.position;
            _triggerObj.SetDirection(direction);
        }
    }
    /// <summary>
    /// 设置摄像机跟随的目标
    /// </summary>
    /// <param name="target">目标角色</param>
    public void SetFollow(GameObject target)
    {
        // Unity's overloaded bool conversion treats destroyed objects as missing too, so these
        // also clear the follow target.
        if (!target)
        {
            CinemachineVirtualCamera.Follow = null;
        }
        else
        {
            CinemachineVirtualCamera.Follow = target.transform;
        }
    }

    /// <summary>
    /// 震动摄像机,根据参数设置为改变值
    /// </summary>
    /// <param name="shakeData">震动数据</param>
    /// <param name="numberOfShakes">抖动次数</param>
    /// <param name="positionOffset">位置偏移</param>
    /// <param name="rotateAmount">欧拉角旋转</param>
    /// <param name="distance">射线最大距离</param>
    /// <param name="speed">军体速度</param>
    public void ShakeCamera_ChangeValue(CameraShakeData shakeData, int numberOfShakes = 0, Vector3? positionOffset = null,
        Vector3? rotateAmount = null, float? distance = null, float? speed = null)
    {
        if (shakeData == null)
        {
            Debug_M.Log("没有:shakeData");
            return;
        }

        // Zero means the data's count is used, so the data count cannot be overridden with an
        // explicit zero. The melee shake passes 0 together with an offset override.
        var _numberOfShakes = numberOfShakes == 0 ? shakeData.NumberOfShakes : numberOfShakes;
        // Each nullable override falls back to the data value when null.
        var _positionOffset =
            positionOffset == null ? shakeData.ShakeAmount : positionOffset.Value;
        var _rotateAmount = rotateAmount == null ? shakeData.RotationAmount : rotateAmount.Value;
        var _distance = distance == null ? shakeData.Distance : distance.Value;
        var _speed = speed == null ? shakeData.Speed : speed.Value;
        CameraShake.ShakeAll(shakeData.ShakeType, _numberOfShakes, _positionOffset, _rotateAmount, _distance, _speed, shakeData.Decay, shakeData.UiShakeModifier, shakeData.MultiplyByTimeScale);
    }

    /// <summary>
    /// 震动摄像机,这些资料通通都是数据中准备的数据
    /// </summary>
    public void ShakeCamera(CameraShakeData shakeData)
    {
        if (shakeData == null)
        {
            return;
        }
        CameraShake.ShakeAll(shakeData.ShakeType, shakeData.NumberOfShakes, shakeData.ShakeAmount, shakeData.RotationAmount, shakeData.Distance, shakeData.Speed, shakeData.Decay, shakeData.UiShakeModifier, shakeData.MultiplyByTimeScale);
    }
    // Update is called once per frame
    void Update()
    {
        // Each frame moves damping toward 0 by FocosSpeed·Δt. From 1 with FocosSpeed 0.1 and Δt
        // 0.016, it reaches 0.9984 after one frame. Below 0.01 it snaps to exactly 0.
        CinemachineConfiner.m_Damping = Mathf.Lerp(CinemachineConfiner.m_Damping, 0, CameraData.FocosSpeed * Time.deltaTime);
        if (MyTools.GetAbs(CinemachineConfiner.m_Damping) < 0.01f)
        {
            CinemachineConfiner.m_Damping = 0;
        }
        // The lens size eases toward _orthoSize in the same way and snaps once within 0.01.
        CinemachineVirtualCamera.m_Lens.OrthographicSize = Mathf.Lerp(CinemachineVirtualCamera.m_Lens.OrthographicSize, _orthoSize,
            CameraData.FocosSpeed * Time.deltaTime);
        if (MyTools.GetAbs(CinemachineVirtualCamera.m_Lens.OrthographicSize - _orthoSize) < 0.01f)
        {
            CinemachineVirtualCamera.m_Lens.OrthographicSize = _orthoSize;
        }
        // The brain updates after the damping and lens values change. Listeners and the trigger
        // move then see this frame's camera.
        ManulUpdate();
        OnCameraUpdate?.Invoke();
        TriggerFollowCamera();
    }
    /// <summary>
    /// 聚焦该区域
    /// </summary>
    /// <param name="smooth">聚焦速度</param>
    public void FocosArea(BoxCollider newRange,float smooth = 0.15f,float? cameraWide = null)
    {
        //只保留新范围的X尺寸，Y和Z尺寸与原范围相同
        newRange.size = new Vector3(newRange.size.x,_cameraRange.size.y,_cameraRange.size.z);
        //将范围盒子的Y位置改变
        newRange.transform.position = new Vector3(newRange.transform.position.x, _cameraRange.transform.position.y, _cameraRange.transform.position.z);
        //缩放大小设置为相同
        newRange.transform.localScale = _cameraRange.transform.localScale;
        //设置物体中心 -> X置零，Y和Z与原范围相同
        newRange.center = new Vector3(0,_cameraRange.center.y,_cameraRange.center.z);
        // The caller's box is changed in place (size, position, scale, center) to match the
        // default range in y and z. Only its x extent and x position come from the caller.
        CinemachineConfiner.m_BoundingVolume = newRange;
        //设置相机插值速度
        CinemachineConfiner.m_Damping = 0.15f / smooth;
        
        // Without a width, the target size from before stays in effect.
        if (cameraWide != null)
        {
            // The half-height is width / 2 / aspect. For example, width 16 at aspect 16/9 gives
            // 4.5. This uses Camera.main's aspect, not the cached Camera.
            _orthoSize = cameraWide.Value / 2 / Camera.main.aspect;
        }
    }
    /// <summary>
    /// 清理聚焦
    /// </summary>
    /// <param name="smooth">插值速度</param>
    public void ClearFocos(float smooth = 0.15f)
    {
        // Restores the box spawned in OnShow. Damping is 0.15 / smooth, so the default gives 1 and
        // 0.3 gives 0.5, which Update then eases back to 0.
        CinemachineConfiner.m_BoundingVolume = _cameraRange;
        CinemachineConfiner.m_Damping = 0.15f / smooth;
        _orthoSize = CameraData.OrthoSize;
    }
    /// <summary>
    /// 手动更新一次相机
    /// </summary>
    public void ManulUpdate()
    {
        // Update calls this each frame, so the brain is updated manually.
        CinemachineBrain.ManualUpdate();
    }
}
