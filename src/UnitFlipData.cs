/*
 * Data asset with a single Negation flag for unit flipping.
 */
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "UnitFlipData", menuName = "GameMain/EntityData/UnitFlip/UnitFlipData", order = 1)]
public class UnitFlipData : ScriptDataBase
{
    public bool Negation;
}
