/*
 * Asset container holding UnitEquipMent_D entries through the generic LogicDataContainer base.
 */
using UnityEngine;
using GARMERO.GameProgress;
using GARMERO.Item;

[CreateAssetMenu(fileName = "Fx", menuName = "GameMain/Logic/EquipmentDataContainer", order = 1)]
public class EquipmentDataContainer: LogicDataContainer<UnitEquipMent_D>
{
}
