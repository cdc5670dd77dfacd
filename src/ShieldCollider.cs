/*
 * The collider is not parented to the shield, so each LateUpdate snaps it to the shield's position
 * and mirrors its x scale and rotation to the hero's facing.
 */
using System;
using UnityEngine;

[Serializable]
public class ShieldCollider : MonoBehaviour {

	public Shield shield;

    public new virtual void LateUpdate() {
        transform.position = shield.transform.position;
		int direction = shield.hero.transform.localScale.x < 0 ? -1 : 1;
		Vector3 localScale = transform.localScale;
		localScale.x = direction;
		transform.localScale = localScale;
        // When the hero faces left (negative x scale), the shield's euler angles are negated.
        transform.localEulerAngles = shield.hero.transform.localScale.x < 0 ? -shield.transform.localEulerAngles : shield.transform.localEulerAngles;
    }

}
