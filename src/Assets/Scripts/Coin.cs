using UnityEngine;

//a pooled, spinning coin worth 1 or 10 coins; picked up through the CoinTriggerHandler on its child trigger.
[System.Serializable]
public class Coin : MonoBehaviour {
	public static string fontColor = "#ffef58";
	public Hero hero;
	public bool hasBeenPickedUp;
	public float spinSpeed;
	public int value;
	public GameObject pickupSparklesPrefab;
	float originalSpinSpeed = -1;

	public virtual void OnEnable () {
		//a coin taken out of the pool starts again as a fresh coin.
		if (originalSpinSpeed < 0) {
			originalSpinSpeed = spinSpeed;
		}
		spinSpeed = originalSpinSpeed;
		hasBeenPickedUp = false;
	}

	public virtual void Update () {
		Vector3 euler = transform.localEulerAngles;
		euler.y += spinSpeed * Time.deltaTime;
		transform.localEulerAngles = euler;
	}

	#region Get extra coins from all hero passives
	public static int GetExtraCoinsFromAllHeroPassives (Hero hero) {
		int extraCoins = 0;
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			extraCoins += h.passives.extraCoins + h.passives.gear_extraCoins;
		}
		return extraCoins;
	}
	#endregion
}
