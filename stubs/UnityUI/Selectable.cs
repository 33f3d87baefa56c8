// Stands in for Unity's UI package (com.unity.ugui): Selectable. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>Base of the UI controls (Button, Slider): whether the control takes input, and how it
    /// would show its state (a value only).</summary>
    public class Selectable : EventSystems.UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        private bool m_Interactable = true;
        private Transition m_Transition = Transition.ColorTint;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }
    }
}
