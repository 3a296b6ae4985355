/*
 * Buff asset that adds an anger sound field; its behavior otherwise comes from BuffData.
 */
using UnityEngine;
using GARMERO.GameProgress;
[CreateAssetMenu(fileName = "AngryBuff", menuName = "GameMain/Buff/" + nameof(AngryBuff), order = 1)]
public class AngryBuff : BuffData
{
    public SoundDataNormal AngrySound;
}
