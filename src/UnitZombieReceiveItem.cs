/*
 * Accepts items for a zombie through direct Receive calls. Show subscribes to nothing, so this
 * class handles no OnAddItemToEvent messages. It applies no skill gate and no consumable handling,
 * and it has no flower slot. A unit with no bag takes nothing, and a full bag drops a new item on
 * the ground. Otherwise the item is added to the bag, and armor or weapon items also get a logic
 * object placed in the matching slot.
 */
using System;
using GARMERO;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class UnitZombieReceiveItem : UnitBase, IReceive<ActiveItemData>
{
    [Inject] private MessagePipe.ISubscriber<OnAddItemToEvent> _onGetItemEvent;
    [Inject] private ItemManager _itemManager;
    [Inject] private LogicManager _logicManager;
    private System.IDisposable _disposable;
    private IWeaponSlots _weaponSlots;
    private IArmorSlots _armorSlots;
    private IItemBag _itemBag;
    public PickEquipmentType Picktype;
    /// <summary>
    /// The weapon, armor or bag reference is null when the object lacks that component; only the
    /// bag is checked.
    /// </summary>
    private void Awake()
    {
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();
        _armorSlots = gameObject.GetInterface<IArmorSlots>();
        _itemBag = gameObject.GetInterface<IItemBag>();
    }

    public override void Show()
    {
    }

    public override void Hide()
    {
        if (_disposable != null)
        {
            _disposable.Dispose();
            _disposable = null;
        }
    }

    public void Receive(ActiveItemData thing)
    {
        Debug_M.Log(gameObject.name + " : Receive : " + thing.ItemData.ItemName);
        var success = false;
        var equipmentData = thing as IActiveEquipment;
        GameObject thingObj = null;

        if (_itemBag == null)
        {
            //此单位没有包
            return ;
        }
        // An item already in the bag passes even when the bag is full. Only new items are dropped
        // at this zombie's position.
        if (_itemBag.IsFull() &&  _itemBag.Contains(thing) == false)
        {
            thing.ItemData.CreateGroundItem(transform.position,thing);
            return;
        }
        // The bag is filled before slot placement, so non-equipment items end up only in the bag.
        _itemBag.AppendItem(thing);
        if (thing.ItemData.ItemType.HasFlag(ItemType.Equipment))
        {
            // Armor is checked before Weapon; only the first matching flag gets a slot.
            if (thing.ItemData.ItemType.HasFlag(ItemType.Armor))
            {//防具
                var go = thing.ItemData.CreateLogicGo(transform.position,thing);
                // In Replace mode, whatever occupies the item's body point is unequipped and
                // returned to the pool first.
                if(Picktype == PickEquipmentType.Replace)
                {
                    _armorSlots.GetEquipmentByBodyPoint(equipmentData.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    success = _armorSlots.AppendItem(go);
                }
                else
                {
                    success = _armorSlots.AppendItem(go);
                }
                thingObj = go;
            }
            else if (thing.ItemData.ItemType.HasFlag(ItemType.Weapon))
            {//武器
                var go = thing.ItemData.CreateLogicGo(transform.position,thing);
                Debug_M.Log($"Picktype:{Picktype}");
                if(Picktype == PickEquipmentType.Replace)
                {
                    _weaponSlots.GetEquipmentByBodyPoint(equipmentData.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    success = _weaponSlots.AppendItem(go);
                    Debug_M.Log($"{gameObject.name}AppendItem Result:{success}");
                }
                else
                {
                    success = _weaponSlots.AppendItem(go);
                }
                thingObj = go;
            }
        
            // This check sits inside the equipment branch, so only a slot refusal sends the
            // created object back to the pool.
            if (!success)
            {
                //添加失败
                thingObj.ToolEquipment().BackToPool();
            }
        }
    }


}
