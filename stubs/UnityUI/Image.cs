// Stands in for Unity's UI package (com.unity.ugui): Image. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI picture: the sprite it shows, plus Graphic's colour and material.</summary>
    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Sets the RectTransform's sizeDelta to the sprite's size in pixels; nothing happens
        /// without a sprite, as in Unity.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite == null)
                return;
            RectTransform rt = rectTransform;
            if (rt == null)
                return;
            rt.sizeDelta = m_Sprite.rect.size;
        }
    }
}
