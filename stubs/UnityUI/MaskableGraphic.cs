// Stands in for Unity's UI package (com.unity.ugui): MaskableGraphic. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>Base of Image and Text, as in Unity. Masking is not simulated.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
