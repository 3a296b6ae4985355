using System;

namespace GARMERO.Item
{
    /// <summary>
    /// A bag of fixed slots: TIn goes in, TOut comes out.
    /// </summary>
    public interface IBag<TIn, TOut>
    {
        int GetBagCount();
        bool Contains(TIn item);
        bool SetItem(int index, TIn item);
        bool AppendItem(TIn item);
        TOut RemoveByIndex(int index);
        bool RemoveByItem(TIn item);
        int GetIndexByRule(Func<TOut, bool> findRule);
        bool IsEqmpty();
        bool IsFull();
        TOut GetItemByIndex(int index);
        TOut[] GetAllItem();
        void ClearAll();
    }
}
