// Stands in for Unity's UI package (com.unity.ugui): the text layout types that UnityEngine.UI.Text
// uses (TextGenerator, TextGenerationSettings, namespace UnityEngine). Nothing is laid out or drawn.
namespace UnityEngine
{
    /// <summary>What a text is laid out with: the font size and the box it must fit in.</summary>
    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    /// <summary>Lays out a string. No font is measured: every character counts as visible.</summary>
    public sealed class TextGenerator
    {
        private int m_CharacterCountVisible;

        /// <summary>Number of characters of the last populated string that fit: all of them.</summary>
        public int characterCountVisible
        {
            get { return m_CharacterCountVisible; }
        }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_CharacterCountVisible = str == null ? 0 : str.Length;
            return true;
        }
    }
}
