/*
 * Waypoints are added with CreateWaypointAtPosition. Update moves the boss toward the current
 * target at a set speed and picks a random waypoint when it gets there. A hero it touches who can
 * take damage is hit with lightning for baseDamage.
 */
using UnityEngine;
using System.Collections.Generic;

// The boss of the Jazza lair: drifts from one waypoint of the lair to another.
[System.Serializable]
public class Jazza : Boss {

	public List<GameObject> waypoints = new List<GameObject>();
	public Vector3 targetPosition;
	public float speed = 3;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		name = "Jazza";
		gameObject.SetActive(true);
	}

	public virtual void CreateWaypointAtPosition(Vector2 position) {
		GameObject waypoint = new GameObject("JazzaWaypoint");
		waypoint.transform.position = position;
		// The waypoint is parented to the boss's parent, not the boss, so it does not move when
		// the boss moves.
		waypoint.transform.parent = transform.parent;
		waypoints.Add(waypoint);
	}

	public virtual void SetNewTargetPosition() {
		// Random.Range excludes its upper bound, so any waypoint can be drawn, including the
		// current one. Update does not call this while the list is empty.
		targetPosition = waypoints[UnityEngine.Random.Range(0, waypoints.Count)].transform.position;
	}

	public override void Update() {
		base.Update();
		// base.Update still runs when the boss is dead or has no waypoints.
		if (!isAlive || waypoints.Count == 0) return;
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
		// An exact comparison works here because MoveTowards returns the target itself once it is
		// within one step.
		if (transform.position == targetPosition) SetNewTargetPosition();
	}

	public override void OnCollisionEnter2D(Collision2D coll) {
		Hero touchedHero = coll.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (touchedHero && touchedHero.CanTakeDamage()) touchedHero.DealDamageAndLog(baseDamage, ElementType.Lightning, CombatLog.FormatStringWithColorTag(name), "zapped", touchedHero.ui.combatLog.jazzaTexture);
	}
}
