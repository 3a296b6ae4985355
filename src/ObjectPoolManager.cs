/*
 * Keeps free objects per prefab in stacks and remembers which prefab each spawned object came
 * from. Initialize must run first; it creates the maps and a PoolRoot object kept across scene
 * loads. Both spawn methods pop a free object under the new parent, or instantiate and record a
 * new one. BackToPool deactivates a known object, parents it to PoolRoot and pushes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按预制体缓存的物体对象池: 回收的物体失活并挂在常驻根节点下, 生成时优先复用
/// </summary>
[CreateAssetMenu(fileName = "ObjectPoolManager", menuName = "GARMEROFrame/Manager/ObjectPoolManager", order = 1)]
public class ObjectPoolManager : ManagerBase<ObjectPoolManager>
{
    private Dictionary<GameObject, Stack<GameObject>> _freeObjects; // 预制体 -> 空闲物体
    /// <summary>
    /// Maps each spawned object to its prefab. Entries are never removed, so a returned object
    /// stays known when it is reused.
    /// </summary>
    private Dictionary<GameObject, GameObject> _goToPrefab;
    private GameObject _poolRoot;

    public override void Initialize()
    {
        base.Initialize();
        _freeObjects = new();
        _goToPrefab = new();
        _poolRoot = new GameObject("PoolRoot");
        DontDestroyOnLoad(_poolRoot);
    }

    /// <summary>
    /// position is a world position; without one the object keeps the prefab's local position
    /// under its parent.
    /// </summary>
    public GameObject SpawnObject(GameObject prefab, Vector3? position = null, Transform parent = null)
    {
        if (TryTakeFree(prefab, parent, out var go))
        {
            // The reused object is reset to the prefab's local position first, so it does not keep
            // its last position; a given world position then overrides this.
            go.transform.localPosition = prefab.transform.localPosition;
            if (position != null)
            {
                go.transform.position = position.Value;
            }

            go.SetActive(true);
            return go;
        }

        // Only pooled objects get SetActive(true); a new instance keeps the prefab's active state.
        go = position == null ? Instantiate(prefab, parent) : Instantiate(prefab, position.Value, prefab.transform.rotation, parent);
        _goToPrefab[go] = prefab;
        return go;
    }

    public GameObject SpawnObjectUI(GameObject prefab, Vector3? achorpos = null, Transform parent = null)
    {
        if (!TryTakeFree(prefab, parent, out var go))
        {
            go = Instantiate(prefab, parent);
            _goToPrefab[go] = prefab;
        }

        if (achorpos != null)
        {
            go.GetComponent<RectTransform>().anchoredPosition = achorpos.Value;
        }

        go.SetActive(true);
        return go;
    }

    private bool TryTakeFree(GameObject prefab, Transform parent, out GameObject go)
    {
        go = null;
        if (!_freeObjects.TryGetValue(prefab, out var free) || free.Count == 0)
        {
            return false;
        }

        go = free.Pop();
        // Passing false keeps the local transform values under the new parent; a null parent
        // leaves the object with no parent.
        go.transform.SetParent(parent, false);
        return true;
    }

    /// <summary>
    /// An object this pool did not spawn is destroyed; an object already in the pool is left as it is.
    /// </summary>
    public void BackToPool(GameObject go)
    {
        if (!_goToPrefab.TryGetValue(go, out var prefab))
        {
            Destroy(go);
            return;
        }

        if (!_freeObjects.TryGetValue(prefab, out var free))
        {
            free = new Stack<GameObject>();
            _freeObjects[prefab] = free;
        }

        // Returning the same object twice is ignored, so it never sits in the stack twice and is
        // never handed to two callers.
        if (free.Contains(go))
        {
            return;
        }

        go.SetActive(false);
        go.transform.SetParent(_poolRoot.transform, false);
        free.Push(go);
    }
}
