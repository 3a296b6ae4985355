/*
 * Generic contract for indexed item storage: add, remove, lookup by index or by predicate, and a
 * change event; implementations decide what each bool result reports.
 */
using System;

namespace GARMERO.Item
{
    /// <summary>
    /// 物品容器: 背包、仓库与它们的界面
    /// </summary>
    public interface IContainer<T>
    {
        event Action<T> OnChange;
        bool Contains(T item);
        bool AddItem(T item);
        bool AddItem(T item, int index);
        bool RemovedItem(T item);
        bool RemovedItemAt(int index, out T removeitem);
        int GetIndex(T item);
        T GetItem(int index);
        T FindByRule(Func<T, bool> rule);
        bool IsEmpty();
        void Clear();
        T[] GetAllItem(Func<T, bool> rule);
    }
}
