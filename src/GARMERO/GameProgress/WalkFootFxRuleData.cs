/*
 * Rules are checked in array order and the first tag match wins; a missed ray or an unmatched tag
 * keeps DefaultRule at the unmoved position.
 */
using System;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 脚步规则：向下的射线找到脚下的地面，按地面的 tag 选择脚步特效和声音，没有对应规则时用 DefaultRule
    /// </summary>
    [CreateAssetMenu(fileName = "WalkFootFxRuleData", menuName = "GARMEROFrame/Fx/WalkFootFxRuleData", order = 1)]
    public class WalkFootFxRuleData : ScriptDataBase
    {
        [Serializable]
        public struct FootRule
        {
            public string GroundTag;
            public FxData Fx;
            public SoundData Sound;
        }

        public RayData GroundRay;
        public FootRule[] Rules;
        public FootRule DefaultRule;

        /// <summary>
        /// value is the step strength, used as the sound volume.
        /// </summary>
        public void Play(Vector3 position, float value, GameObject walker)
        {
            var rule = DefaultRule;
            // The origin is raised 0.1 units so that a foot lying exactly on the ground still
            // starts the ray above it.
            if (GroundRay != null && GroundRay.Shoot3DGetNear(position + Vector3.up * 0.1f, out RayHitData hit, ignore: walker))
            {
                position = hit.HitPoint;
                foreach (var r in Rules ?? Array.Empty<FootRule>())
                {
                    if (hit.HitObj.CompareTag(r.GroundTag))
                    {
                        rule = r;
                        break;
                    }
                }
            }
            if (rule.Fx != null)
            {
                // The effect faces right or left by the sign of the walker's x scale; for example,
                // scale.x of -2 gives (-1,0,0), and Mathf.Sign gives 1 for 0.
                rule.Fx.PlayFx(position, Vector3.right * Mathf.Sign(walker.transform.localScale.x));
            }
            if (rule.Sound != null)
            {
                // Step strength is clamped to 0..1, so a value of 1.7 plays at 1.
                rule.Sound.PlaySound(position, Mathf.Clamp01(value));
            }
        }
    }
}
