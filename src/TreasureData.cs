/*
 * Empty data asset type, creatable from the editor's Create menu through CreateAssetMenu.
 */
using UnityEngine;
using GARMERO.GameProgress;

[CreateAssetMenu(fileName = "TreasureData", menuName = "GARMEROFrame/Item/Treasure/TreasureData", order = 1)]
public class TreasureData : ScriptDataBase
{
}
