/*
 * Entry scope of the game: Awake loads the debug setting, runs the base setup and starts the level
 * flow; Configure registers this scope, the MessagePipe brokers and the loaded save; OnDestroy
 * writes that save. Static properties are shortcuts to manager instances.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Combat;
using GARMERO.GameProgress;
using MessagePipe;
using VContainer;
using VContainer.Unity;

/// <summary>
/// 游戏入口: 第一个场景上的 LifetimeScope; 注册消息与存档数据, 启动后进入菜单关卡, 配置了首个关卡时再进入它
/// </summary>
public class GameEntry : GameEntryBase
{
    public Debug_M DebugSetting;
    public LevelData FirstLevel;

    private DaveGameData _gameData;

    public static InputManager InputManager => ManagerBase<InputManager>.Instance;
    public static BuffManager BuffManager => ManagerBase<BuffManager>.Instance;
    public static CombatManager CombatManager => ManagerBase<CombatManager>.Instance;
    public static ComboManager ComboManager => ManagerBase<ComboManager>.Instance;
    public static ImportantEntityManager ImportantEntityManager => ManagerBase<ImportantEntityManager>.Instance;
    public static ObjectPoolManager ObjectPoolManager => ManagerBase<ObjectPoolManager>.Instance;
    public static ScriptableObjectManager ScriptableObjectManager => ManagerBase<ScriptableObjectManager>.Instance;
    public static SkillManager SkillManager => ManagerBase<SkillManager>.Instance;

    protected override void Awake()
    {
        // 日志开关要在管理器初始化之前载入
        if (DebugSetting != null)
        {
            DebugSetting.LoadSetting();
        }

        base.Awake();
        // Not awaited: Awake returns while the menu level loads.
        StartGame().Forget();
    }

    protected override void Configure(IContainerBuilder builder)
    {
        builder.RegisterInstance(this).AsSelf();
        // A broker must be registered with these options before any IPublisher or ISubscriber of
        // its message can be resolved.
        var options = builder.RegisterMessagePipe();
        builder.RegisterMessageBroker<OnGameOverEvent>(options);
        builder.RegisterMessageBroker<OnGamePassEvent>(options);
        builder.RegisterMessageBroker<OnAddItemToEvent>(options);
        builder.RegisterMessageBroker<OnShow2DGroundLayerEvent>(options);
        builder.RegisterMessageBroker<OnListenEvent>(options);
        // The save is loaded once here, so the same instance is injected everywhere and written at
        // destroy.
        _gameData = DaveGameData.Load();
        builder.RegisterInstance(_gameData);
        base.Configure(builder);
    }

    /// <summary>
    /// Quitting the game keeps the save.
    /// </summary>
    protected override void OnDestroy()
    {
        if (Container != null)
        {
            _gameData.Save();
        }

        base.OnDestroy();
    }

    private async UniTask StartGame()
    {
        var levelManager = ManagerBase<LevelManager>.Instance;
        // The menu level is always entered first; FirstLevel, when set, follows only after the
        // menu has finished loading.
        await levelManager.EnterLevel(levelManager.MenuLevel);
        if (FirstLevel != null)
        {
            await levelManager.EnterLevel(FirstLevel);
        }
    }
}
