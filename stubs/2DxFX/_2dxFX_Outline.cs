// Stand-in for 2DxFX (2D sprite effects asset): the Outline effect component. The game only switches it
// on and off (Behaviour.enabled); nothing is drawn.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
}
