using System;
using UnityEngine;

namespace GARMERO.Combat
{
    /// <summary>
    /// 战斗管理：阵营决定敌友和单位的层级，攻击层级由阵营给出；算出被击中的物体并把伤害交给它
    /// </summary>
    [CreateAssetMenu(fileName = "CombatManager", menuName = "GARMEROFrame/Manager/CombatManager", order = 1)]
    public class CombatManager : ManagerBase<CombatManager>
    {
        [Serializable]
        public class CampData
        {
            public CampType CampType;

            /// <summary>
            /// 设为该阵营时单位所在的层
            /// </summary>
            public int Layer;

            public LayerMask AttackLayerMask;
            public LayerMask AttackArmorLayerMask;
        }

        public CampData[] Camps;
        public LayerMask GroundLayerMask;
        public LayerMask ItemLayerMask;

        public static LayerMask GetGroundLayerMask()
        {
            return Instance.GroundLayerMask;
        }

        public static LayerMask GetItemLayerMask()
        {
            return Instance.ItemLayerMask;
        }

        CampData GetCampData(CampType campType)
        {
            return Camps == null ? null : Array.Find(Camps, c => c.CampType == campType);
        }

        /// <summary>
        /// 阵营记在自身或父物体的 ICampType 上（肢体、装备随主人）；没有的为 null
        /// </summary>
        public CampType? GetCampType(GameObject go)
        {
            var campType = go == null ? null : go.GetComponentInParent<ICampType>();
            return campType?.CampType;
        }

        /// <summary>
        /// 记下阵营，并把单位（只是根物体）移到该阵营的层
        /// </summary>
        public void SetCampType(GameObject go, CampType campType)
        {
            if (go.TryGetInterface<ICampType>(out var iCamp))
            {
                iCamp.CampType = campType;
            }
            var data = GetCampData(campType);
            if (data != null)
            {
                go.layer = data.Layer;
            }
        }

        /// <summary>
        /// 回到单位的默认阵营
        /// </summary>
        public void ResetCampType(GameObject go)
        {
            go.GetInterface<ICampType>().ResetCampType();
        }

        public LayerMask GetAttackLayerMask(GameObject go)
        {
            var campType = GetCampType(go);
            var data = campType == null ? null : GetCampData(campType.Value);
            return data == null ? default : data.AttackLayerMask;
        }

        public LayerMask GetAttackArmorLayerMask(GameObject go)
        {
            var campType = GetCampType(go);
            var data = campType == null ? null : GetCampData(campType.Value);
            return data == null ? default : data.AttackArmorLayerMask;
        }

        /// <summary>
        /// 受害者没有阵营时总能被打；阵营为 Null（已死）或 Stealth（潜行）时打不到；同阵营不互打
        /// </summary>
        public bool IsEnemy(GameObject attacker, GameObject victim)
        {
            var victimCamp = GetCampType(victim);
            if (victimCamp == null)
                return true;
            if (victimCamp == CampType.Null || victimCamp == CampType.Stealth)
                return false;
            return GetCampType(attacker) != victimCamp;
        }

        /// <summary>
        /// 对 damageInfo.vicitim 造成伤害：先扣血（IHealth.DoDelta），再通知受击（IGetAttackAble），
        /// 最后击退（IGetForceAble）。受击回调可以改写 damageInfo 再转发，不影响这里已取出的受害者。
        /// </summary>
        public bool DoAttack(DamageInfo damageInfo)
        {
            var victim = damageInfo.vicitim;
            if (victim == null || !IsEnemy(damageInfo.attacker, victim))
                return false;

            if (victim.TryGetInterface<IHealth>(out var health))
            {
                health.DoDelta(damageInfo);
            }
            if (victim.TryGetInterface<IGetAttackAble>(out var getAttackAble))
            {
                getAttackAble.GetAttack(damageInfo);
            }
            if (victim.TryGetInterface<GameMain.IGetForceAble>(out var forceAble))
            {
                forceAble.GetForce(damageInfo);
            }
            return true;
        }

        /// <summary>
        /// 从 from 朝 damageInfo.hitpoint 投射（3D 和 2D），攻击者的攻击层和护甲层上最近的物体被击中，
        /// 所以挡在前面的护甲先挨打；没投到时用已给定的 vicitim。击中时填好受害者与击中点，
        /// 按被击中物体的 tag 播放击中效果，再 DoAttack。
        /// </summary>
        public bool DoDirectionAttack(ref DamageInfo damageInfo, Vector3 from, BulletImpactRuleData impactRule,
            out GameObject hit)
        {
            var toHit = damageInfo.hitpoint - from;
            var mask = GetAttackLayerMask(damageInfo.attacker) | GetAttackArmorLayerMask(damageInfo.attacker);
            if (RayData.CastNear(from, toHit, toHit.magnitude, mask, damageInfo.attacker, true, out var hitData))
            {
                damageInfo.vicitim = hitData.HitObj;
                damageInfo.hitpoint = hitData.HitPoint;
            }
            hit = damageInfo.vicitim;
            if (hit == null)
                return false;

            if (impactRule != null)
            {
                impactRule.PlayFx_Sound(damageInfo.hitpoint, damageInfo.direction, hit.tag);
            }
            DoAttack(damageInfo);
            return true;
        }
    }
}
