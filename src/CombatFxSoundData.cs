/*
 * Stores one unit's combat reactions as a ScriptableObject asset. It holds effects, sounds, buffs,
 * an animation name, a lag type and permission, and a camera shake for being hit and for dying,
 * plus sounds for a target change. UnitCombatFxSound reads these fields.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu( fileName = "CombatFxSoundData", menuName = "GameMain/UnitData/CombatFxSoundData", order = 1)]
public class CombatFxSoundData : ScriptDataBase
{
    public FxData[] OnGettAttackFx;
    public SoundData[] OnGetAttackSound;
    public BuffData[] OnGetAttackBuff;
    public string OnGetAttackAnimation;
    public ComboManager.LagType OnGetAttackLagType;
    public CameraShakeData OnGetAttackShakeData;
    public int GetAttackLagPermission=1;

    public FxData[] OnDieFx;
    public SoundData[] OnDieSound;
    public BuffData[] OnDieBuff;
    public string OnDieAnimation;
    public ComboManager.LagType OnDieLagType;
    public CameraShakeData OnDieShakeData;
    public int DieLagPermission=1;
    /// <summary>
    /// When true, each death that UnitCombatFxSound handles adds one combo.
    /// </summary>
    public bool IsCombo=true;
    public SoundData[] OnChangeAimSound;
    
}
