using UnityEngine;

/// <summary>
/// Makes the one Purchaser of the launch; it outlives scene reloads.
/// </summary>
public class PurchaserController : MonoBehaviour {

	public static Purchaser purchaser = null;

	void Awake()
	{
		if (purchaser == null)
		{
			purchaser = new Purchaser();
		}
	}
}
