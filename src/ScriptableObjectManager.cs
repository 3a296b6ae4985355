/*
 * Recycles ScriptDataBase instances in one stack per concrete runtime type. Spawn pops a stored
 * instance or creates a fresh one of the template's type, and Release pushes an instance back onto
 * its type's stack.
 */
using System;
using System.Collections.Generic;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableObjectManager", menuName = "GARMEROFrame/Manager/ScriptableObjectManager", order = 1)]
public class ScriptableObjectManager : ManagerBase<ScriptableObjectManager>
{
    private Dictionary<Type, object> _pools;

    public T Spawn<T>(T template) where T : ScriptDataBase
    {
        // The key is the runtime type, so templates of the same concrete class share one pool.
        Type type = template.GetType();
        if (!_pools.ContainsKey(type))
        {
            _pools[type] = new ScriptableObjectPool<T>(template);
        }

        return (_pools[type] as ScriptableObjectPool<T>).GetObject();
    }

    public void Release<T>(T obj) where T : ScriptDataBase
    {
        Type type = obj.GetType();
        if (_pools.ContainsKey(type))
        {
            (_pools[type] as ScriptableObjectPool<T>).ReturnObject(obj);
        }
    }

    public override void Tick()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        _pools = new();
    }

    public override void OnQuitGame()
    {
        if (_pools != null)
        {
            foreach (var kp in _pools)
            {
                (kp.Value as IDisposable)?.Dispose();
            }

            // After quitting, _pools is null, so Spawn and Release need Initialize to run again.
            _pools.Clear();
            _pools = null;
        }
    }
}

public class ScriptableObjectPool<T> where T : ScriptDataBase
{
    private readonly Stack<T> _objects;
    private readonly Type _type;

    public ScriptableObjectPool(T template)
    {
        _type = template.GetType();
        _objects = new Stack<T>();
    }

    public T GetObject()
    {
        if (_objects.Count > 0)
        {
            return _objects.Pop();
        }
        // CreateInstance builds a new instance of the template's concrete type with default field
        // values; it does not copy the template.
        return (T)ScriptableObject.CreateInstance(_type);
    }

    public void ReturnObject(T obj)
    {
        _objects.Push(obj);
    }
}
