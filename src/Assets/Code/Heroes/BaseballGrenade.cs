using UnityEngine;

[System.Serializable]
public class BaseballGrenade : WeaponWithAutoaim {

	[System.NonSerialized]
	public static string fontColor = "#e2d6c0";

	// Launch velocity that carries a body from 'from' to 'to' in 'time' seconds under Unity's default gravity.
	public static Vector3 GetDesiredVelocity(Vector3 from, Vector3 to, float time) {
		float gravity = -9.81f;
		Vector3 velocity = Vector3.zero;
		velocity.x = (to.x - from.x) / time;
		velocity.y = (to.y - from.y) / time - 0.5f * gravity * time;
		return velocity;
	}
}
