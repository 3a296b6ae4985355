using System;
using System.Collections.Generic;
using GARMERO.Item;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// Fixed number of slots, saved with the role data. An empty slot holds null and an item is
    /// held at most once.
    /// </summary>
    [Serializable]
    public class SerializableContainerList<T> : IContainer<T> where T : class
    {
        [SerializeField] List<T> items = new();

        public event Action<T> OnChange;

        public SerializableContainerList()
        {
        }

        public SerializableContainerList(int count)
        {
            for (int i = 0; i < count; i++)
            {
                items.Add(null);
            }
        }

        /// <summary>
        /// 格子数
        /// </summary>
        public int ContainerCount => items.Count;

        public bool Contains(T item)
        {
            return item != null && items.Contains(item);
        }

        /// <summary>
        /// Puts the item in the first empty slot; false when full or already held.
        /// </summary>
        public bool AddItem(T item)
        {
            return AddItem(item, items.IndexOf(null));
        }

        /// <summary>
        /// Puts the item in the slot at index, replacing what is there; false when the index is
        /// out of range or the item is already held.
        /// </summary>
        public bool AddItem(T item, int index)
        {
            if (item == null || index < 0 || index >= items.Count || items.Contains(item))
            {
                return false;
            }

            items[index] = item;
            OnChange?.Invoke(item);
            return true;
        }

        public bool InsertItem(int index, T item)
        {
            return AddItem(item, index);
        }

        public bool RemovedItem(T item)
        {
            return RemovedItemAt(GetIndex(item), out _);
        }

        public bool RemovedItemAt(int index, out T removeitem)
        {
            removeitem = GetItem(index);
            if (removeitem == null)
            {
                return false;
            }

            items[index] = null;
            OnChange?.Invoke(removeitem);
            return true;
        }

        public int GetIndex(T item)
        {
            return item == null ? -1 : items.IndexOf(item);
        }

        public T GetItem(int index)
        {
            return index >= 0 && index < items.Count ? items[index] : null;
        }

        public T FindByRule(Func<T, bool> rule)
        {
            return items.Find(item => item != null && rule(item));
        }

        public bool IsEmpty()
        {
            return items.TrueForAll(item => item == null);
        }

        public bool IsFull()
        {
            return !items.Contains(null);
        }

        public void Clear()
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i] = null;
            }
            OnChange?.Invoke(null);
        }

        /// <summary>
        /// The held items in slot order, empty slots skipped; a null rule takes them all.
        /// </summary>
        public T[] GetAllItem(Func<T, bool> rule = null)
        {
            return items.FindAll(item => item != null && (rule == null || rule(item))).ToArray();
        }
    }
}
