// Stands in for Unity's UI package (com.unity.ugui): Graphic. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>Base of every UI element that would be drawn: its colour, material and whether it
    /// takes pointer hits, kept as plain values.</summary>
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        // Private fields back the properties so that Instantiate (which copies a component's instance
        // fields) copies the state.
        private Color m_Color = new Color(1f, 1f, 1f, 1f);
        private Material m_Material;
        private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        /// <summary>The element's RectTransform (its transform, as every UI object has one).</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Sizes the element to its content's own size; a plain Graphic has none.</summary>
        public virtual void SetNativeSize()
        {
        }
    }
}
