/*
 * Shows the player's storage as a list of UI objects and acts as a drop container for dragged
 * items. ShowItems spawns one object under Container for each non-null storage entry and registers
 * itself as that object's container. HideItems returns the objects to their item's pool. AddItem
 * accepts a dragged item unless it is equipped, stores its data in the player's storage and
 * removes it from the bag UI. RemovedItem and DeleteItem undo this. Awake sets the static
 * Instance, so it refers to whichever storage woke last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using GARMERO;
using GARMERO.Data;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using GARMERO.UI;

public class UI_StorageItem : MonoBehaviour, IContainer<GameObject>
{
    public static UI_StorageItem Instance;

    public event Action<GameObject> OnChange;

    public RectTransform Container;
    private List<GameObject> _nowitems;
    public UIData UIItem;
    /// <summary>
    /// This is read fresh on every access and is null outside play mode, which makes ShowItems
    /// spawn nothing.
    /// </summary>
    private List<ActiveItemData> _playersStorages => Application.isPlaying ? RoleData.Player.GetStorages() : null;
    private void Awake()
    {
        Instance = this;
        _nowitems = new List<GameObject>();
    }

    public void ShowItems()
    {

        if (_playersStorages != null)
        {
            foreach (ActiveItemData NowTotalData in _playersStorages)
            {
                if (NowTotalData != null)
                {
                    var newItemUI = UIItem.SpawnUI(new UIActiveData(itemName: NowTotalData.ItemData.ItemName), NowTotalData, Container);
                    // Registers this storage as the container of the spawned object.
                    newItemUI.GetComponent<IClickAble>().UpdateContainer(this);
                    _nowitems.Add(newItemUI);
                }
            }
        }
    }

    public void HideItems()
    {
        foreach (GameObject item in _nowitems)
        {
            // Each object goes back to the pool of its own item data, not to UIItem as in
            // DeleteItem.
            item.GetComponent<IActiveItemData>().ActiveData.ItemData.BackToPool(item);
        }
        _nowitems.Clear();
    }

    public bool Contains(GameObject item)
    {
        IActiveItemData itemdata = item.GetComponent<IActiveItemData>();
        // Membership is judged by the item's data in the player's storage, not by the tracked
        // objects.
        if (_playersStorages.Contains(itemdata.ActiveData))
        {
            return true;
        }
        return false;
    }

    public bool AddItem(GameObject item)
    {
        Debug_M.Log("Storage InsertItem 1");
        IActiveItemData itemdata = item.GetComponent<IActiveItemData>();
        if (itemdata == null)
            return false;

        // Items currently in the equipped inventory are refused.
        if (RoleData.Player.EquipItems.GetInventory.Contains(item.GetActiveItemData()))
        {
            return false;
        }
        Debug_M.Log("Storage InsertItem 3");

        // When the storage takes the data, the object is tracked, re-owned, removed from the bag
        // list and put under Container at unit scale.
        if (RoleData.Player.AddStoragesItem(itemdata.ActiveData))
        {

            Debug_M.Log("Storage InsertItem 4");

            _nowitems.Add(item);

            item.GetComponent<IClickAble>().UpdateContainer(this);


            bool isDeleted = UI_BagItem.Instance.DeleteItem(item.GetInterface<IActiveItemData>().ActiveData);
            Debug_M.Log($"deletBagitem:{isDeleted}");
            item.transform.SetParent(Container);
            item.transform.localScale = Vector3.one;
            return true;

        }
        else {
            // If adding fails but the data is already stored, the object is only put back under
            // Container, and the call still reports success.
            if (RoleData.Player.GetStorages().Contains(item.GetActiveItemData()))
            {
                item.transform.SetParent(Container);
                item.transform.localScale = Vector3.one;
                return true;
            }
        }
        Debug_M.Log("Storage InsertItem 5");
        return false;

    }
    public bool AddItem(GameObject item, int index)
    {
        return false;
    }
    public bool RemovedItem(GameObject item)
    {
        IActiveItemData itemdata = item.GetComponent<IActiveItemData>();
        RoleData.Player.RemoveStoragesItem(itemdata.ActiveData);
        Debug_M.Log("Menu移除:" + itemdata.ActiveData.ItemData.ItemName);
        // The storage entry is removed first in any case; the result only tells whether the object
        // was being tracked.
        return _nowitems.Remove(item);
    }

    public bool DeleteItem(ActiveItemData activeItemData)
    {
        // Only the first tracked object whose data equals the argument is pooled, untracked and
        // removed from storage.
        for (int i = 0; i < _nowitems.Count; i++)
        {
            if (_nowitems[i].GetInterface<IActiveItemData>().ActiveData == activeItemData)
            {
                UIItem.BackToPool(_nowitems[i]);
                _nowitems.RemoveAt(i);
                RoleData.Player.RemoveStoragesItem(activeItemData);
                return true;
            }
        }
        return false;
    }

    public bool RemovedItemAt(int index, out GameObject removeitem)
    {
        removeitem = null;
        return true;
    }

    public int GetIndex(GameObject item)
    {
        return _nowitems.IndexOf(item);
    }

    public GameObject GetItem(int index)
    {
        // An index outside the list gives null instead of throwing.
        return index >= 0 && index < _nowitems.Count ? _nowitems[index] : null;
    }

    public GameObject FindByRule(Func<GameObject, bool> rule)
    {
        return _nowitems.Find(item => rule(item));
    }

    public bool IsEmpty()
    {
        return _nowitems.Count == 0;
    }

    public void Clear()
    {
        _nowitems.Clear();
    }

    public GameObject[] GetAllItem(Func<GameObject, bool> rule)
    {
        return _nowitems.FindAll(item => rule(item)).ToArray();
    }
}
