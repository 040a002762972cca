// Stands in for Unity's engine part UI.Button (a uGUI button; a click runs its onClick listeners).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // What a tap on an interactable, active button does.
        public void Press()
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }
}
