/*
 * Lets a container tell an item UI which container now holds it.
 */
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// 可点击拖动的物品界面, 记住它当前所在的容器
    /// </summary>
    public interface IClickAble
    {
        void UpdateContainer(IContainer<GameObject> container);
    }
}
