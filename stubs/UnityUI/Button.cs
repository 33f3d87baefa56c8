// Stands in for Unity's UI package (com.unity.ugui): Button. Values only; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A clickable control: a pointer click invokes onClick when the button is interactable,
    /// enabled and active.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Instantiate gives a copy its own, empty event (run-time listeners are not copied, as in
        // Unity).
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !interactable)
                return;
            onClick.Invoke();
        }
    }
}
