using UnityEngine;

// The merchant's base price of an item, added to it when it is listed in a merchant menu.
[System.Serializable]
public class MerchantValue : MonoBehaviour {
	/// <summary>
	/// The amount in coins.
	/// </summary>
	public int coins;
}
