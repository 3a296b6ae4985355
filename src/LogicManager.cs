/*
 * Pools and shows GameObjects that carry an ILogic component, with one free list per source
 * prefab. ShowLogic and ShowUILogic either take a free instance or spawn one through
 * ObjectPoolManager, then inject it, run Init and Show, and mark it Using. BackToLogicPool hides
 * the object, parks it under LogicRoot, marks it Free and appends it to its prefab's list, either
 * at once or after a delay. The tables are built in Initialize, which must run before the other
 * methods. BackTopoolAllLogic hands every tracked object back to ObjectPoolManager and empties the
 * tables, both on scene exit and on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.Pool;
using UnityEngine;
using VContainer;
using VContainer.Unity;

// 管理游戏中的逻辑对象，包括创建、显示、回收等操作
[CreateAssetMenu(fileName = "LogicManager", menuName = "GARMEROFrame/Manager/LogicManager", order = 1)]
public class LogicManager : ManagerBase<LogicManager>, IDisposable
{
    [Inject]
    private ObjectPoolManager _objectPoolManager; // 对象池管理器

    [Inject]
    private LifetimeScope _lifetimeScope; // 生命周期域

    [Inject]
    private ImportantEntityManager _importantEntityManager;

    // 对象状态字典，跟踪对象是否在池中或被使用
    private Dictionary<GameObject, UsingState> _objectState;

    // 空闲逻辑对象字典，键为原型对象，值为空闲对象列表
    private Dictionary<GameObject, List<GameObject>> _freeLogics;

    // 子生命周期域字典
    private Dictionary<GameObject, LifetimeScope> _childLifetimeScopes;

    // 原型对象字典，键为游戏对象，值为预制体
    private Dictionary<GameObject, GameObject> _goToPrefab;

    /// <summary>
    /// Parent for freed objects; Initialize marks it DontDestroyOnLoad, so parked children survive
    /// scene loads.
    /// </summary>
    private GameObject LogicRoot;

    public override void Initialize()
    {
        base.Initialize();
        _objectState = new Dictionary<GameObject, UsingState>();
        _freeLogics = new();
        _goToPrefab = new();
        _childLifetimeScopes = new();
        LogicRoot = new GameObject("LogicRoot");
        DontDestroyOnLoad(LogicRoot);
    }


    /// <summary>
    /// 显示逻辑对象
    /// </summary>
    /// <param name="position">对象位置</param>
    /// <param name="onInit">初始化回调</param>
    /// <param name="onShow">显示回调</param>
    /// <param name="parent">父对象</param>
    public GameObject ShowLogic(ScriptDataBase itemData, GameObject prefab, Vector3? position = null, Action<GameObject> onInit = null, Action<GameObject> onShow = null, Transform parent = null)
    {
        // A prefab seen for the first time gets an empty free list, so the count check below never
        // meets a missing key.
        if (!_freeLogics.ContainsKey(prefab))
        {
            _freeLogics[prefab] = new List<GameObject>();
        }

        GameObject item = null;
        // With no free instance a new one is spawned; otherwise entry 0 is reused while frees
        // append at the end, so instances come back in the order they were freed.
        if (_freeLogics[prefab].Count <= 0)
        {
            item = _objectPoolManager.SpawnObject(prefab, position, parent: parent);
        }
        else
        {
            item = _freeLogics[prefab][0];
            _freeLogics[prefab].RemoveAt(0);
            // A reused instance stays under LogicRoot unless a parent is passed, and its
            // localPosition is set, to zero when position is null.
            if (parent != null)
            {
                item.transform.SetParent(parent);
            }

            item.transform.localPosition = position == null ? Vector3.zero : position.Value;
        }

        // Dependencies are injected first, onInit runs before ILogic.Init, onShow runs before
        // ILogic.Show, and the object is marked Using before Show runs.
        _lifetimeScope.Container.InjectGameObject(item);
        onInit?.Invoke(item);
        item.GetInterface<ILogic>().Init();
        onShow?.Invoke(item);
        SignGo(item, UsingState.Using);
        item.GetInterface<ILogic>().Show(itemData);
        // The prefab link is written once per instance; a reused instance already has it, and
        // BackToLogicPool reads it to choose the free list.
        if (!_goToPrefab.ContainsKey(item))
        {
            _goToPrefab[item] = prefab;
        }

        return item;
    }

    // 新的ui显示
    public GameObject ShowUILogic(ItemData itemData, GameObject prefab, Vector3? achorpos = null, Action<GameObject> onInit = null, Action<GameObject> onShow = null, Transform parent = null)
    {
        if (!_freeLogics.ContainsKey(prefab))
        {
            _freeLogics[prefab] = new List<GameObject>();
        }

        GameObject item = null;
        // Without a parent the panel goes under UIFormParent, and unlike ShowLogic a reused panel
        // is always reparented.
        if (parent == null)
        {
            parent = _importantEntityManager.UIFormParent.transform;
        }

        if (_freeLogics[prefab].Count <= 0)
        {
            item = _objectPoolManager.SpawnObjectUI(prefab, achorpos, parent: parent);
        }
        else
        {
            item = _freeLogics[prefab][0];
            _freeLogics[prefab].RemoveAt(0);
            item.transform.SetParent(parent);
            // anchoredPosition is a Vector2, so the z of achorpos is dropped; null gives zero.
            item.GetComponent_C<RectTransform>().anchoredPosition = achorpos == null ? Vector3.zero : achorpos.Value;
        }

        _lifetimeScope.Container.InjectGameObject(item);
        onInit?.Invoke(item);
        item.GetInterface<ILogic>().Init();
        onShow?.Invoke(item);
        SignGo(item, UsingState.Using);
        item.GetInterface<ILogic>().Show(itemData);
        if (!_goToPrefab.ContainsKey(item))
        {
            _goToPrefab[item] = prefab;
        }

        return item;
    }

    private void CreateNewLifetimeScope(IContainerBuilder builder)
    {
    }

    /// <summary>
    /// 标记游戏对象的状态
    /// </summary>
    /// <param name="go">游戏对象</param>
    /// <param name="state">使用状态</param>
    private void SignGo(GameObject go, UsingState state)
    {
        _objectState[go] = state;
    }


    /// <summary>
    /// 将对象返回池中
    /// </summary>
    /// <param name="gameObject">要返回的对象</param>
    /// <param name="delay">延迟时间（如果有）</param>
    public void BackToLogicPool(GameObject gameObject, float? delay = null)
    {
        Debug_M.Log("物体返回对象池:" + gameObject.name);
        // An object never shown through this manager is destroyed rather than pooled, which
        // includes panels that UIManager.CloseUI passes in.
        if (!_objectState.ContainsKey(gameObject))
        {
            Debug_M.Log("对象池内没有这个Logic:" + gameObject.name);
            Destroy(gameObject);
            return;
        }

        // A second return is only logged, so the object never appears twice in the free list.
        if (_objectState[gameObject] == UsingState.Free)
        {
            Debug_M.LogErr("此物体多次返回对象池:" + gameObject.name);
            return;
        }

        GameObject needToFreePrefab = _goToPrefab[gameObject];
        // The object is reparented at once, but Hide, the Free mark and the list append wait for
        // the delay when one is given.
        gameObject.transform.SetParent(LogicRoot.transform);
        if (delay != null)
        {
            DelayFree(gameObject, needToFreePrefab, delay.Value).Forget();
            return;
        }

        gameObject.GetInterface<ILogic>().Hide();
        SignGo(gameObject, UsingState.Free);
        _freeLogics[needToFreePrefab].Add(gameObject);
    }

    private async UniTask DelayFree(GameObject gameObject, GameObject needToFreePrefab, float delay)
    {
        // The wait uses scaled time, so a time scale of zero holds it; if the NowScene token is
        // cancelled, the rest is skipped and the object stays marked Using under LogicRoot, where
        // BackTopoolAllLogic later hides it.
        await UniTask.WaitForSeconds(delay, ignoreTimeScale: false, cancellationToken: GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        gameObject.GetInterface<ILogic>().Hide();
        SignGo(gameObject, UsingState.Free);
        _freeLogics[needToFreePrefab].Add(gameObject);
    }

    /// <summary>
    /// 回收所有逻辑对象到池中
    /// </summary>
    public void BackTopoolAllLogic()
    {
        // 隐藏状态为 Using 的对象
        if (_objectState != null)
        {
            // Free objects were hidden when they were freed, so only Using ones are hidden here;
            // the keys are copied to a list before the loop.
            foreach (var gameObject in _objectState.Where(p => p.Value == UsingState.Using)
                         .Select(p => p.Key)
                         .ToList())
            {
                gameObject.GetInterface<ILogic>().Hide();
                Debug_M.Log("BackTopoolAllLogic:" + gameObject.gameObject.name);
            }
        }

        // 将所有仍存在的对象回收到池中
        if (_objectState != null)
        {
            // A UnityEngine.Object converts to false once destroyed, so this keeps only live
            // objects, both Using and Free, for ObjectPoolManager.
            foreach (var gameObject in _objectState.Where(p => p.Key)
                         .Select(p => p.Key)
                         .ToList())
            {
                _objectPoolManager.BackToPool(gameObject);
                Debug_M.Log("BackTopoolAllLogic:" + gameObject.gameObject.name);
            }
        }

        // 清空所有字典
        _objectState?.Clear();
        // With no free lists left, the next show spawns fresh instances through ObjectPoolManager.
        _freeLogics?.Clear();
        _goToPrefab?.Clear();
    }


    public override void OnQuitScene()
    {
        base.OnQuitScene();
        BackTopoolAllLogic();
        // 处理子生命周期域
        foreach (var scope in _childLifetimeScopes)
        {
            scope.Value.Dispose();
        }
    }

    /// <summary>
    /// Runs the same reclaim as scene exit; the null checks in BackTopoolAllLogic let it run even
    /// if Initialize never did.
    /// </summary>
    public void Dispose()
    {
        BackTopoolAllLogic();
    }
}
