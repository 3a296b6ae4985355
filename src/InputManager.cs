/*
 * Wraps player input for aiming and UI. SetPlayerInputEnable passes through a level-based
 * controller and turns PlayerInput on or off to match the state the controller ends up in.
 * GetMouseWorldPos finds a world-space aim point: on Windows from the mouse, on other devices from
 * the right joystick or an aim touch, and otherwise from the last point found. OnEnterScene builds
 * the controller, enables input, subscribes to swipes and reads the aim settings. Build registers
 * the input types with VContainer so they can be injected into the [Inject] fields.
 */
using UnityEngine;
using GARMERO.Utility;
using GARMERO.GameProgress;
using UnityEngine.EventSystems;
using VContainer;
using DeviceType = GARMERO.GameProgress.DeviceType;

[CreateAssetMenuAttribute(fileName = "InputManager", menuName = "GARMEROFrame/Manager/InputManager", order = 1)]
public class InputManager : ManagerBase<InputManager>,IInputManager, IInterface
{
    [Inject][SerializeField] public PlayerInputWrapper PlayerInput;
    
    [Inject] private MultiTouch _multiTouch;
    public MultiTouch MultiTouch => _multiTouch;

    int aimFingerId = -1;

    Controller<ControllerState> _playerInputController;

    Vector2 _beforeDirection = Vector2.right;
    Vector3? _beforeMouseWorldPos;
    Vector3 _beforeShootPosition;

    public RectTransform _mainUIform;
    bool _aim;
    bool _isOpenScreenAim;
    bool _isOpenAimAndShoot;

    /// <summary>
    /// The switch reads the controller's resulting state, not the requested one, so input follows
    /// the state the controller settles on.
    /// </summary>
    public void SetPlayerInputEnable(ControllerState controllerState, int level = 1)
    {
        _playerInputController.SetState(controllerState, level);
        switch (_playerInputController.GetState())
        {
            case ControllerState.Close:
                PlayerInput.Disable();
                break;
            case ControllerState.Open:
            case ControllerState.Free:
                PlayerInput.Enable();
                break;
        }
    }

    public Vector3 GetMouseWorldPos(bool isUi = false)
    {
        // With no camera, or with player input off, the method returns the last computed point, or
        // Vector3.zero if there is none.
        if ( LogicSingleton<Logic_Camera>.Instance != null && PlayerInput.PlayerEnabled)
        {
            var playerPos = LogicSingleton<Logic_Player>.GO.transform.position;
            if (GameEntryBase.Instance.NowDevice == DeviceType.Windows)
            {
                var pos = PlayerInput.MousePos;
                // 将屏幕坐标转换为世界坐标
                Vector3 mouseWorldPos = LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(
                    new Vector3(pos.x, pos.y, LogicSingleton<Logic_Camera>.Instance.Camera.nearClipPlane));
                // Setting z to the player's depth keeps the aim point in the player's plane.
                mouseWorldPos.z = playerPos.z;
                _beforeMouseWorldPos = mouseWorldPos;

                return mouseWorldPos;
            }
            else if (GameEntryBase.Instance.NowDevice == DeviceType.Other && PlayerInput.enabled)
            {
                // A deflection of 0.1 or less on both axes counts as idle. The previous direction
                // then stays in use unless an aim touch is active.
                Vector2 direction = new Vector2(JoystickRight.positionX, JoystickRight.positionY);
                if (Mathf.Abs(direction.x) > 0.1f || Mathf.Abs(direction.y) > 0.1f)
                {
                    _beforeDirection = direction;
                }
                else if (_aim && _isOpenScreenAim)
                {
                    // 将屏幕坐标转换为世界坐标
                    Vector3 mouseWorldPos = LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(screenPos);
                    mouseWorldPos.z = playerPos.z;
                    _beforeMouseWorldPos = mouseWorldPos;

                    // The screen centre stands in for the player's position, so the new direction
                    // runs from the screen centre to the touch point in world space.
                    Vector3 player = new Vector3(Screen.width / 2f, Screen.height / 2f,
                        LogicSingleton<Logic_Camera>.Instance.Camera.nearClipPlane);
                    _beforeDirection = mouseWorldPos - LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(player);

                    return mouseWorldPos;
                }

                // Projects the direction 100 units out from the player. Example: direction (0.5,
                // 0) with the player at (2, 3, 0) gives (52, 3, 0).
                Vector3 lastPos = playerPos + (Vector3)_beforeDirection * 100;
                _beforeMouseWorldPos = lastPos;
                return lastPos;
            }
        }

        if (_beforeMouseWorldPos.HasValue)
            return _beforeMouseWorldPos.Value;
        else
            return Vector3.zero;
    }

    Vector3 screenPos;
    /// <summary>
    /// Stores the aim-touch state that GetMouseWorldPos reads on non-Windows devices.
    /// </summary>
    public void TriggerAim(bool aim, Vector3 screepos)
    {
        screenPos = screepos;
        _aim = aim;
    }

    public Vector3 GetUIScreenPosByMouse(RectTransform uiElement = null, bool isUi = false)
    {
        if (uiElement == null)
        {
            // When no element is given, the main UI form set in OnEnterScene is used.
            uiElement = _mainUIform;
        }

        Vector2 mousePos = PlayerInput.MousePos;

        Vector2 localPoint;

        // 将鼠标的屏幕坐标转换为UI元素的本地坐标
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                uiElement,
                mousePos,
                null, // 使用 UI 空间的坐标计算
                out localPoint))
        {
            // The Vector2 local point becomes a Vector3 with z equal to 0.
            return localPoint;
        }
        else
        {
            return Vector3.zero; // 返回 (0, 0) 的屏幕坐标
        }
    }

    public Vector3 GetWorldPosByMouse(bool isUi = false)
    {
        Camera cam = Camera.main;
        if (cam != null)
        {
            if (PlayerInput.UIEnabled)
            {
                var pos = PlayerInput.MousePos;

                // A new point is read only while UI input is on, and it is stored for later calls.
                _beforeShootPosition = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, cam.nearClipPlane));
                return _beforeShootPosition;
            }
            else
            {
                // Once UI input is off, this returns _beforeShootPosition, the last position found.
                return _beforeShootPosition;
            }
        }

        return Vector3.zero; // 返回 (0, 0, 0) 的坐标
    }


    /// <summary>
    /// Scoped registrations give each container scope its own PlayerInputWrapper and MultiTouch for
    /// VContainer to inject.
    /// </summary>
    public override void Build(IContainerBuilder builder)
    {
        base.Build(builder);
        // 注册其他组件
        builder.Register<GARMERO.Utility.UtilityPoint>(Lifetime.Scoped);

        // 注册输入系统
        builder.Register<PlayerInputActions>(Lifetime.Scoped);
        builder.Register<PlayerInputWrapper>(Lifetime.Scoped); // 注册组件

        // 注册多点触控输入管理器
        builder.Register<MultiTouch>(Lifetime.Scoped);

    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        _playerInputController = new Controller<ControllerState>(
            ControllerState.Free,
            ControllerStatePolicy<ControllerState>.HighestLevelState,
            ControllerLevelPolicy<ControllerState>.HighestLevel);

        PlayerInput.Enable();
        // The UI form parent must have a RectTransform; it becomes the default element for
        // GetUIScreenPosByMouse.
        _mainUIform = ImportantObjectSetting.GetUIFormParent().GetComponent<RectTransform>();


        // swipe
        Input.multiTouchEnabled = true;
        _multiTouch.OnSwipe += Swipe;

        // 获取设置 是否开启射击校准
        _isOpenScreenAim = GameSetting.GetSetting<bool>("OpenScreenAim");
        // Both settings are read once per scene entry, so a change takes effect in the next scene.
        _isOpenAimAndShoot = GameSetting.GetSetting<bool>("OpenAimAndShoot");

        _aim = false;
    }


    private void Swipe(Vector2 diretion)
    {
        // Only with screen aim on and a player present does a swipe set the fallback aim point 100
        // units along the swipe direction.
        if (_isOpenScreenAim && LogicSingleton<Logic_Player>.GO!=null)
            _beforeMouseWorldPos = LogicSingleton<Logic_Player>.GO.transform.position + (Vector3)diretion * 100;
    }

    void ScreenShootCancel()
    {
        if (_isOpenAimAndShoot)
            PlayerInput.FireCancle();
        Debug_M.Log("ScreenShootCancel");
    }

    void ScreenShoot()
    {
        // Firing from the screen happens only when the aim-and-shoot setting is on.
        if (_isOpenAimAndShoot) PlayerInput.FireStart();
        Debug_M.Log("ScreenShootCancel");
    }
    public override void OnQuitGame()
    {
        // Clears the static singleton, so later access gets null until Initialize sets it again.
        Instance = null;
    }

    

   
}
