using System;
using UnityEngine;
using GARMERO.GameProgress;

/// <summary>
/// 击中效果规则：按被击中物体的 tag 选择特效和声音，没有对应规则时用 DefaultRule
/// </summary>
[CreateAssetMenu(fileName = "BulletImpactRuleData", menuName = "GARMEROFrame/Bullet/BulletImpactRuleData", order = 1)]
public class BulletImpactRuleData : ScriptDataBase
{
    [Serializable]
    public struct ImpactRule
    {
        public string Tag;
        public FxData Fx;
        public SoundData Sound;
    }

    public ImpactRule[] Rules;
    public ImpactRule DefaultRule;

    public void PlayFx_Sound(Vector3 position, Vector3 direction, string hitTag)
    {
        var rule = DefaultRule;
        if (Rules != null)
        {
            foreach (var r in Rules)
            {
                if (r.Tag == hitTag)
                {
                    rule = r;
                    break;
                }
            }
        }
        if (rule.Fx != null)
        {
            rule.Fx.PlayFx(position, direction);
        }
        if (rule.Sound != null)
        {
            rule.Sound.PlaySound(position);
        }
    }
}
