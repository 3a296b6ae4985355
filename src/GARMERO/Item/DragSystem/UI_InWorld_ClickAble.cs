using UnityEngine;
using UnityEngine.Events;

namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// Item UI in the world: carries its item, remembers the container it sits in, and runs
    /// OnClick when clicked.
    /// </summary>
    public class UI_InWorld_ClickAble : MonoBehaviour, IActiveItemData, IClickAble
    {
        public UnityEvent OnClick = new();

        public ActiveItemData ActiveData { get; set; }

        public IContainer<GameObject> Container { get; private set; }

        public void UpdateContainer(IContainer<GameObject> container)
        {
            Container = container;
        }

        private void OnMouseDown()
        {
            OnClick.Invoke();
        }
    }
}
