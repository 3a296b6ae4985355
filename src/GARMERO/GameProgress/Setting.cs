/*
 * Makes each setting type a singleton asset, registered in OnEnable.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 设置资产的基类: 最后载入的资产就是 Instance; 没有载入时用一份默认值
    /// </summary>
    public abstract class Setting<T> : ScriptDataBase where T : Setting<T>
    {
        private static T _instance;

        /// <summary>
        /// With nothing loaded, CreateInstance makes a default asset, whose OnEnable then registers
        /// it as the instance.
        /// </summary>
        public static T Instance => _instance != null ? _instance : CreateInstance<T>();

        protected override void OnEnable()
        {
            base.OnEnable();
            _instance = (T)this;
        }
    }
}
