using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 场景中只存在一个的物品(如玩家): 新建前先回收旧的
    /// </summary>
    public abstract class SingleItemData : ItemData
    {
        [System.NonSerialized] GameObject _instance;

        /// <summary>
        /// Finds the object made last time, returns it to the pool if it is still shown, and
        /// creates a new one.
        /// </summary>
        public virtual GameObject FindDeleteCreateGo()
        {
            if (_instance != null && _instance.activeSelf)
            {
                BackToPool(_instance);
            }

            _instance = CreateLogicGo();
            return _instance;
        }
    }
}
