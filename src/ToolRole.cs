/*
 * ToolRole wraps a role GameObject so extension methods can drive its equipment through interfaces
 * found on it. Shoot, ChargeShoot and UseFlower look up an attack of the wanted type on a slot and
 * call it if present. The equip methods choose a slot interface from the item's type flags.
 * EquipAnyWeaponFromBag equips the first bag weapon that succeeds. UnEquipEquipment removes
 * whatever sits on a given body point.
 */
using GARMERO;
using UnityEngine;
using GARMERO.Item;

public struct ToolRole
{
    public GameObject Role;

    public ToolRole(GameObject role) {
        this.Role = role;
    }
}

public static class ToolRoleExtension
{

    /// <summary>
    /// 角色射击
    /// </summary>
    /// <param name="role"></param>
    public static void Shoot(this ToolRole role)
    {
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>()?.Shoot();
    }

    /// <summary>
    /// 角色蓄力射击
    /// </summary>
    /// <param name="role"></param>
    public static void ChargeShoot(this ToolRole role,float normalize)
    {
        // Like Shoot, this does nothing when the slot has no IChargeShootAble attack, and
        // normalize is passed through as given.
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IChargeShootAble>()?.ChargeShoot(normalize);
    }


    /// <summary>
    /// The flower slot is a kind of weapon slot, so GetAttackByType finds its flower skill.
    /// </summary>
    public static void UseFlower(this ToolRole role)
    {
        role.Role.GetInterface<IFlowerSlot>().GetAttackByType<IFlowerSkill>()?.UseFlower();
    }

    /// <summary>
    /// 判断自己有无武器
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public static bool JudgeHaveWeapon(this ToolRole role)
    {
        if (role.Role==null)
        {
            return false;
        }

        // A role counts as armed when its weapon slots return any first equipment.
        if (role.Role.GetInterface<IWeaponSlots>().GetFirstEquipment()==null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 如果没有武器装备，尝试从背包装备武器
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public static bool EquipAnyWeaponFromBag(this ToolRole role)
    {
        // False means nothing was equipped: no role, no bag, no weapon slots, a weapon already
        // worn, or no bag weapon accepted.
        if (role.Role == null)
        {
            return false;
        }

        var itemBag = role.Role.GetInterface<IItemBag>();
        if (itemBag == null)
        {
            return false;
        }

        var weapon = role.Role.GetInterface<IWeaponSlots>();
        if (weapon == null)
        {
            return false;
        }

        //有武器就不管了
        if (weapon.GetFirstEquipment() != null)
        {
            return false;
        }

        // Each weapon in the bag becomes a live equipment object at the role's position before
        // equipping. The loop returns true at the first success and false if none succeeds.
        foreach (var item in itemBag.GetAllItem())
        {
            bool success = false;
            ToolEquipment toolEquipment=default;
            if (item!=null&&item.ItemData.ItemType.HasFlag(ItemType.Weapon))
            {
                 toolEquipment = item.ItemData.CreateLogicGo(role.Role.transform.position, item).ToolEquipment();
                success=role.EquipEquipment(toolEquipment);
            }

            //如果装备物品失败后，删除物品。
            if (success == false)
            {
                toolEquipment.BackToPool();
                continue;
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    /// <param name="role"></param>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static bool EquipEquipment(this ToolRole role,GameObject equipment)
    {
        // Converts the GameObject to a ToolEquipment wrapper and defers to the overload below.
        return role.EquipEquipment(equipment.ToolEquipment());
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    /// <param name="role"></param>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static bool EquipEquipment(this ToolRole role,ToolEquipment equipment)
    {
        // Returns false for missing equipment or role. Otherwise the result is whatever the chosen
        // slot's AppendItem reports.
        if (equipment.equipment == null)
        {
            return false;
        }
        if (role.Role == null)
        {
            return false;
        }

        //获取装备的类型
        ItemType itemtype=equipment.equipment.GetActiveItemData().ItemData.ItemType;

        //获取装备槽
        IEquipAbleSlots equipAbleSlots=null;
        // Armor is tested before Flower and Weapon, so an item flagged both Armor and Weapon goes
        // to the armor slots.
        if (itemtype.HasFlag(ItemType.Armor))
        {
            equipAbleSlots = role.Role.GetInterface<IArmorSlots>();
        }
        else if (itemtype.HasFlag(ItemType.Flower))
        {
            equipAbleSlots = role.Role.GetInterface<IFlowerSlot>();
        }
        else if (itemtype.HasFlag(ItemType.Weapon))
        {
            equipAbleSlots = role.Role.GetInterface<IWeaponSlots>();
        }
        else
        {
            // A type with none of the three flags is logged as an error and rejected.
            Debug_M.LogErr($"装备失败，没找到这个装备类型:{itemtype}");
            return false;
        }


        if (equipAbleSlots==null)
        {
            return false;
        }

        //开始装备
        return equipAbleSlots.AppendItem(equipment.equipment);
    }


    /// <summary>
    /// 切换装备
    /// </summary>
    /// <param name="role"></param>
    /// <param name="exchange">要切换的装备</param>
    /// <param name="before">被取下的装备</param>
    /// <returns></returns>
    public static bool ExchangeEquipment(this ToolRole role,ToolEquipment exchange,out ToolEquipment before)
    {
        // before starts as default, so callers get an empty wrapper on every early false return.
        before=default;
        if (role.Role == null)
        {
            return false;
        }

        if (exchange.equipment == null)
        {
            return false;
        }


        //获取装备的类型
        ItemType itemtype = exchange.equipment.GetActiveItemData().ItemData.ItemType;

        //获取装备槽
        IEquipAbleSlots equipAbleSlots = null;
        if (itemtype.HasFlag(ItemType.Armor))
        {
            equipAbleSlots = role.Role.GetInterface<IArmorSlots>();
        }
        else if (itemtype.HasFlag(ItemType.Flower))
        {
            equipAbleSlots = role.Role.GetInterface<IFlowerSlot>();
        }
        else if (itemtype.HasFlag(ItemType.Weapon))
        {
            equipAbleSlots = role.Role.GetInterface<IWeaponSlots>();
        }
        else
        {
            Debug_M.LogErr($"装备失败，没找到这个装备类型:{itemtype}");
            return false;
        }

        // Unlike EquipEquipment, the swap goes through the slot's ToolEquipmentSlot wrapper, whose
        // Exchange hands back the removed item through before.
        return equipAbleSlots.ToolEquipmentSlot().Exchange(exchange.equipment,out before);

    }

    /// <summary>
    /// 取下一个装备
    /// </summary>
    /// <param name="role"></param>
    /// <param name="bodyPointType"></param>
    /// <returns></returns>
    public static ToolEquipment UnEquipEquipment(this ToolRole role,BodyPointType bodyPointType)
    {
        //遍历所有装备槽，
        foreach (var slot in role.Role.GetInterfaces<IEquipAbleSlots>())
        {
            // Slots are searched in the order GetInterfaces returns them, and the first equipment
            // on that body point is unequipped. Default is returned when no slot holds one.
            GameObject equipment= slot.GetEquipmentByBodyPoint(bodyPointType);
            if (equipment != null)
            {
                //找到了身上装备了这个部位的装备，将其卸下
                return equipment.ToolEquipment().UnEquip();
            }
        }
        return default;
    }

}
