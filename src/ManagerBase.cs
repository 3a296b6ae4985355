/*
 * Base for game managers. The non-generic part holds a load order and hooks for container building
 * and quitting. The generic part adds a static Instance, set by Initialize, and empty hooks for
 * start, tick, fixed tick, scene entry and scene exit.
 */
using UnityEngine;
using GARMERO.GameProgress;
using VContainer;
using VContainer.Unity;

public abstract class ManagerBase : ScriptDataBase
{
    public int LoadOrder;


    public virtual void Build(IContainerBuilder builder)
    {
    }

    public virtual void OnQuitGame()
    {
    }
}

public abstract class ManagerBase<T> : ManagerBase,IManager, ITickable, IStartable,IFixedTickable where T : ManagerBase<T>
{
    public static T Instance;//每个管理器都是单例
    T instance;

    //之所以使用Initialize是因为Start生命周期有关键别启动首次的Start在不同的管理器中运行会有不同的时机,使用Initialize不会改变他的启动时机,更好的统一
    public virtual void Initialize()
    {
        // T must be the deriving class itself, or this cast fails.
        instance = (T)this;
        Instance = instance;
    }

    public virtual void Start()
    {
    }

    public virtual void Tick()
    {
    }

    public virtual void FixedTick()
    {
    }

    public virtual void OnQuitScene()
    {
        Debug_M.Log($"ManagerStateChange:" + name + "," + "OnQuitScene");
    }
    
    public virtual void OnEnterScene()
    {
        Debug_M.Log($"ManagerStateChange:" + name + "," + "OnEnterScene");
    }
}
