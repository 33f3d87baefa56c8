using UnityEngine;

/// <summary>
/// The can of the water puzzle: holds up to 500.
/// </summary>
public class CanScript : MonoBehaviour
{
	public static CanScript Instance;

	public int CurrentAmount { get; set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Pours the shampoo bottle into the can as far as it fits.
	/// </summary>
	public void Fill()
	{
		int amount = System.Math.Min(500 - CurrentAmount, ShampooScript.Instance.CurrentAmount);
		CurrentAmount += amount;
		ShampooScript.Instance.CurrentAmount -= amount;
	}

	public void FillToFull()
	{
		CurrentAmount = 500;
	}

	public void Pour()
	{
		CurrentAmount = 0;
	}
}
