/*
 * Holds the shadow and water-effect settings for a character, and moves shadow objects in and out
 * of the shared object pool. SpawnShadow takes one at the owner's position and names it;
 * BackToPool returns it. Each spawned shadow is meant to go back through BackToPool.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 影子数据：影子预制体、找地面的射线、水中的触发器和特效
    /// </summary>
    [CreateAssetMenu(fileName = "ShadowData", menuName = "GARMEROFrame/Shadow/ShadowData", order = 1)]
    public class ShadowData : ScriptDataBase
    {
        public GameObject ShadowPrefab;
        public float ShadowScale = 1;
        public string ShotPointName = "Bottom";
        public RayData RayData;
        public Vector3 FlipCenter;

        [Header("水")]
        public TriggerData waterTriggerData;
        public FxData FallWaterFx;
        public FxData SwimInWaterFx;
        public float SwimInWaterFxCd = 0.3f;
        public GameObject StayInWaterPrefab;
        public float inWaterFxWidthScale = 1;
        public Vector3 inWaterFxOffsetPos;

        /// <summary>
        /// 从对象池取出一个影子，放在拥有者的位置
        /// </summary>
        public GameObject SpawnShadow(string shadowName, GameObject owner)
        {
            var shadow = GameEntry.ObjectPoolManager.SpawnObject(ShadowPrefab, owner.transform.position);
            shadow.name = shadowName;
            return shadow;
        }

        public void BackToPool(GameObject shadow)
        {
            // A null or already destroyed shadow is skipped, since Unity's null check covers both.
            if (shadow != null)
            {
                GameEntry.ObjectPoolManager.BackToPool(shadow);
            }
        }
    }
}
