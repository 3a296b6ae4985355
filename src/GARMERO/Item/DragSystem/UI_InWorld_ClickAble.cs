using UnityEngine;
using UnityEngine.Events;

namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// Item UI in the world that carries its item and runs OnClick when clicked.
    /// </summary>
    public class UI_InWorld_ClickAble : MonoBehaviour, IActiveItemData
    {
        public UnityEvent OnClick = new();

        public ActiveItemData ActiveData { get; set; }

        private void OnMouseDown()
        {
            OnClick.Invoke();
        }
    }
}
