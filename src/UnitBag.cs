/*
 * Item bag component that passes every operation to a SerializableContainerList of ActiveItemData.
 * The list comes from Show, which builds a new one from slotCount, or from BindData, which takes
 * the Inventory's GetInventory list. Whichever of the two runs last wins. Any other call made
 * before either of them throws, because _bag starts as null.
 */
using GARMERO;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;
using VContainer;
using VContainer.Unity;


    public class UnitBag : UnitBase, IItemBag, IBag<ActiveItemData, ActiveItemData>,IBindData<Inventory>
    {
        [SerializeField] int slotCount;
        SerializableContainerList<ActiveItemData> _bag;


        public int GetBagCount()
        {
            return _bag.ContainerCount;
        }

        public bool Contains(ActiveItemData item)
        {
            return _bag.Contains(item);
        }

        public override void Show()
        {
            // Replaces any list set by BindData with a new one built from slotCount.
            _bag = new(slotCount);
        }

        public override void Hide()
        {
        }

        public void BindData(Inventory data)
        {
            this._bag = data.GetInventory;
        }

        public bool SetItem(int index, ActiveItemData activeItemData)
        {
            // A false result from InsertItem is logged in debug mode and returned to the caller.
            var inserted = _bag.InsertItem(index, activeItemData);

        if (!inserted)
        {
            Debug_M.Log("放入背包失败有相同的物品");
        }
            return inserted;
        }

        public bool AppendItem(ActiveItemData item)
        {
            return _bag.AddItem(item);
        }

   
        public ActiveItemData RemoveByIndex(int index)
        {
            // A successful removal returns the removed item; a failed one returns null.
            if (_bag.RemovedItemAt(index, out ActiveItemData removedData))
            {
                return removedData;
            }
            else
            {
                return null;
            }
        }

        public bool RemoveByItem(ActiveItemData item)
        {
            return _bag.RemovedItem(item);
        }

        public int GetIndexByRule(System.Func<ActiveItemData, bool> findRule)
        {
            // The item that findRule matches is passed to GetIndex to get its slot index.
            return _bag.GetIndex(_bag.FindByRule(findRule));
        }

        public bool IsEqmpty()
        {
            return _bag.IsEmpty();
        }

        public bool IsFull()
        {
            return _bag.IsFull();
        }

        public ActiveItemData GetItemByIndex(int index)
        {
            return _bag.GetItem(index);
        }

        public ActiveItemData[] GetAllItem()
        {
            var alldata=_bag.GetAllItem();
            // The elements are copied into a new array, so writing into the result leaves the
            // array from GetAllItem unchanged.
            ActiveItemData[] copy = new ActiveItemData[alldata.Length];
            int index = 0;
            foreach (var item in alldata)
            {
                copy[index]= item;
                index++;
            }

            return copy;

        }

        public void ClearAll()
        {
            _bag.Clear();
        }
    }
