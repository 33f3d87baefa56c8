// Stands in for Unity's UI package (com.unity.ugui): Shadow. Values only; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>A drop-shadow effect on a Graphic. The game only turns it on and off (Behaviour.enabled).
    /// </summary>
    public class Shadow : EventSystems.UIBehaviour
    {
    }
}
