/*
 * Pushes coins back toward the room for as long as they touch this trigger, always sideways plus
 * slightly upward.
 */
using UnityEngine;

[System.Serializable]
public class InvisibleCoinWall : MonoBehaviour {
	public string sideOfRoom;

	public void OnTriggerEnter2D (Collider2D coll) {
		PushCoin(coll);
	}

	public void OnTriggerStay2D (Collider2D coll) {
		PushCoin(coll);
	}

	public void PushCoin (Collider2D coll) {
		Rigidbody2D newRigidBody;
		// A collider carrying a CoinTriggerHandler takes its rigidbody from its parent.
		if (coll.gameObject.GetComponent(typeof(CoinTriggerHandler)) as CoinTriggerHandler != null) {
			newRigidBody = coll.transform.parent.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
		} else {
			newRigidBody = coll.transform.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
		}
		if (newRigidBody == null || newRigidBody.tag != "Coin") return;	// in Unity the wall's layer touches only coins
		// Only "right" pushes left; any other value, null included, pushes right.
		if (sideOfRoom == "right") {
			newRigidBody.AddForce(new Vector2(-4, 1), ForceMode2D.Force);
		} else {
			newRigidBody.AddForce(new Vector2(4, 1), ForceMode2D.Force);
		}
	}
}
