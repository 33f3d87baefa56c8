using UnityEngine;

/// <summary>
/// The scale that WeightScript's weights belong to (their grandparent). HasItem tells whether an
/// item lies on the scale; nothing in the scripts sets it, so it comes from the scene.
/// </summary>
public class BalanceController : MonoBehaviour
{
	public bool HasItem;
}
