// Stands in for Unity's UI package (com.unity.ugui): Text. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI label: its string and font size, plus Graphic's colour. Layout is estimated, not
    /// measured from a font.</summary>
    public class Text : MaskableGraphic
    {
        // Line height as a multiple of the font size, and the width of a character that is not wide
        // (CJK and the like are one font size wide): rough figures for an ordinary UI font.
        private const float LineHeightFactor = 1.15f;
        private const float NarrowCharFactor = 0.5f;

        private string m_Text = "";
        private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        /// <summary>Estimated height of the text laid out in the current width: the number of lines
        /// (each paragraph wrapped to the RectTransform's width, when it has one) times the line
        /// height. An empty text is 0 high.</summary>
        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(m_Text))
                    return 0f;
                float size = m_FontSize > 0 ? m_FontSize : 0f;
                float width = 0f;
                RectTransform rt = rectTransform;
                if (rt != null)
                    width = rt.rect.width;

                int lines = 0;
                foreach (string paragraph in m_Text.Replace("\r", "").Split('\n'))
                {
                    float lineWidth = 0f;
                    foreach (char c in paragraph)
                        lineWidth += IsWide(c) ? size : size * NarrowCharFactor;
                    int wrapped = 1;
                    if (width > 0f && lineWidth > width)
                        wrapped = (int)System.Math.Ceiling(lineWidth / width);
                    lines += wrapped;
                }
                return lines * size * LineHeightFactor;
            }
        }

        /// <summary>The settings a TextGenerator would lay this text out with inside extents.</summary>
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            TextGenerationSettings settings = new TextGenerationSettings();
            settings.fontSize = m_FontSize;
            settings.generationExtents = extents;
            return settings;
        }

        private static bool IsWide(char c)
        {
            // CJK radicals through Hangul, CJK compatibility, and full-width forms.
            return (c >= '\u2E80' && c <= '\uD7FF') || (c >= '\uF900' && c <= '\uFAFF') ||
                   (c >= '\uFF00' && c <= '\uFF60') || (c >= '\uFFE0' && c <= '\uFFE6');
        }
    }
}
