using UnityEngine;

/// <summary>
/// The shampoo bottle of the water puzzle: holds up to 900.
/// </summary>
public class ShampooScript : MonoBehaviour
{
	public static ShampooScript Instance;

	public int CurrentAmount { get; set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Pours the can into the bottle as far as it fits.
	/// </summary>
	public void Fill()
	{
		int amount = System.Math.Min(900 - CurrentAmount, CanScript.Instance.CurrentAmount);
		CurrentAmount += amount;
		CanScript.Instance.CurrentAmount -= amount;
	}

	public void FillToFull()
	{
		CurrentAmount = 900;
	}

	public void Pour()
	{
		CurrentAmount = 0;
	}
}
