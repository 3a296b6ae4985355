// Stand-in for Unity's UI Button (not available here): a click is onClick.Invoke(), called by the host.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        // A clone gets its own event without the listeners (as in Unity).
        [System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
