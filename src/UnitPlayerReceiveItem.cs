/*
 * Accepts items for the player, either from direct Receive calls or from OnAddItemToEvent
 * messages, which are heard only between Show and Hide. Receive applies a fixed order of gates.
 * Flower items are refused without the Flower skill, and a unit with no bag takes nothing.
 * Consumables add their sun and coin amounts to the player data and never enter the bag. A full
 * bag drops a new item on the ground. Otherwise the item is added to the bag, and equipment also
 * gets a logic object placed in the armor, weapon or flower slot.
 */
using GARMERO;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class UnitPlayerReceiveItem : UnitBase, IReceive<ActiveItemData>
{
    [Inject] private MessagePipe.ISubscriber<OnAddItemToEvent> _onGetItemEvent;
    [Inject] private ItemManager _itemManager;
    [Inject] private DaveGameData _gameData;
    [Inject] private LogicManager _logicManager;
    private System.IDisposable _disposable;
    private IWeaponSlots _weaponSlots;
    private IArmorSlots _armorSlots;
    private IFlowerSlot _flowerSlot;
    private IItemBag _itemBag;
    public PickEquipmentType Picktype;
    /// <summary>
    /// Each of these may be null if the object lacks that component. Only the bag is checked before
    /// use.
    /// </summary>
    private void Awake()
    {
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();
        _armorSlots = gameObject.GetInterface<IArmorSlots>();
        _flowerSlot = gameObject.GetInterface<IFlowerSlot>();
        _itemBag = gameObject.GetInterface<IItemBag>();
    }

    public override void Show()
    {
        // The subscription is kept so that Hide can dispose it.
        _disposable = _onGetItemEvent.Subscribe(OnGetItemEvent);
    }

    public override void Hide()
    {
        // The null check lets Hide run without a prior Show, or twice, with no effect.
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
        // The skill gate runs before the bag check, so flower items are refused even by units
        // without a bag.
        if (thing.ItemData.ItemType.HasFlag(ItemType.Flower) && !_gameData.PlayerRoleData.ContainSkill(PlayerSkill.Flower))
        {
            return ;
        }
        if (_itemBag == null)
        {
            //此单位没有包
            return ;
        }

        // Sun and Coin are separate flags, so one item can give both. For example, SunAmount 25
        // with CoinAmount 10 adds 25 sun and 10 coin.
        if (thing.ItemData.ItemType.HasFlag(ItemType.Consumables))
        {//消耗品
            if (thing.ItemData.ItemType.HasFlag(ItemType.Sun))
            {//晒太阳
                _gameData.PlayerRoleData.GetSunData().Value += thing.ItemData.SunAmount;
            }

            if (thing.ItemData.ItemType.HasFlag(ItemType.Coin))
            {
                _gameData.PlayerRoleData.GetCoinData().Value += thing.ItemData.CoinAmount;
            }
            return;
        }

        // An item already in the bag passes even when the bag is full. Only new items are dropped,
        // on the ground at this unit's position.
        if (_itemBag!=null && _itemBag.IsFull() && _itemBag.Contains(thing)==false)
        {//满了 并且不是替换
            thing.ItemData.CreateGroundItem(transform.position,thing);
            return;
        }
        // The item goes into the bag before slot placement, so it stays in the bag whatever the
        // slot does with it.
        _itemBag.AppendItem(thing);
        
        if (thing.ItemData.ItemType.HasFlag(ItemType.Equipment))
        {//装备
            // Armor is checked before Weapon, and Weapon before Flower; only the first matching
            // flag gets a slot.
            if (thing.ItemData.ItemType.HasFlag(ItemType.Armor))
            {//防具
                var go = thing.ItemData.CreateLogicGo(transform.position,thing);
                // In Replace mode, whatever sits on the item's body point is unequipped and
                // returned to the pool before the new object is added.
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
            
            else if (thing.ItemData.ItemType.HasFlag(ItemType.Flower))
            {//鲜花
                var go = thing.ItemData.CreateLogicGo(transform.position,thing);
                Debug_M.Log($"Picktype:{Picktype}");
                if(Picktype == PickEquipmentType.Replace)
                {
                    _flowerSlot.GetEquipmentByBodyPoint(equipmentData.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    success = _flowerSlot.AppendItem(go);
                    Debug_M.Log($"{gameObject.name}AppendItem Result:{success}");
                }
                else
                {
                    success = _flowerSlot.AppendItem(go);
                }
                thingObj = go;
            }
        }

        // If the slot refused the created object, that object goes back to the pool while the bag
        // entry remains.
        if (!success)
        {
            //添加失败
            thingObj.ToolEquipment().BackToPool();
        }
    }

    private void OnGetItemEvent(OnAddItemToEvent onAddItemToEvent)
    {
        // Every receiver hears every event, so only events naming this object are handled.
        if (onAddItemToEvent.Needer == gameObject)
        {
            Debug_M.Log($"ReceiveThing:{onAddItemToEvent.activeItem.ItemData.ItemName},amount:{onAddItemToEvent.Amount}");
            // Amount 3 calls Receive three times with the same item; an Amount of 0 or less
            // receives nothing.
            for (int i = 0; i < onAddItemToEvent.Amount; i++)
            {
                Receive(onAddItemToEvent.activeItem);
            }
        }
    }


}
