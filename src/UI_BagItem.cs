using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;

/// <summary>
/// Bag panel: items dragged into storage leave the player's bag through it.
/// </summary>
public class UI_BagItem : MonoBehaviour
{
    public static UI_BagItem Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Empties the bag slot holding the item; false if the bag does not hold it.
    /// </summary>
    public bool DeleteItem(ActiveItemData activeItemData)
    {
        return RoleData.Player.BagItems.GetInventory.RemovedItem(activeItemData);
    }
}
