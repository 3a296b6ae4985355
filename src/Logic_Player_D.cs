/*
 * Data asset, created from the editor menu, holding the player's default equipment.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "Logic_Player_D", menuName = "GameMain/Logic/Battle/Logic_Player_D", order = 1)]
public class Logic_Player_D : ScriptDataBase
{
    public ItemEquipment DefaultEquipment;
}
