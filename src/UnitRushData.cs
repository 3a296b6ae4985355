/*
 * Rush settings asset holding speed, cooldown, rush time, layer name and animation name, which
 * defaults to "rush".
 */
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "UnitRushData", menuName = "GameMain/EntityData/UnitRush/UnitRushData", order = 1)]
public class UnitRushData : ScriptDataBase
{
    public float rushSpeed;
    public float rushCd;
    public float RushTime;
    public string RushLayerName;
    public string rushAnimation = "rush";
}
