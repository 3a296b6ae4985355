/*
 * Gives each data asset an ID and an overridable OnEnable.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 所有数据资产的基类
    /// </summary>
    public abstract class ScriptDataBase : ScriptableObject
    {
        public int ID;

        /// <summary>
        /// Setting overrides this to record its instance.
        /// </summary>
        protected virtual void OnEnable()
        {
        }
    }
}
