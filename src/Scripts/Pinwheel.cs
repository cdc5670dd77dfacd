/*
 * A hazard that shuttles between two points and damages any living hero it touches by its damage
 * amount.
 */
using UnityEngine;

[System.Serializable]
public class Pinwheel : MonoBehaviour {

	public Hero hero;
	public int damage;
	public Vector2 positionA;
	public Vector2 positionB;
	public float speed = 3;
	public bool headingToB;

	public virtual void Init(Hero newHero) {
		hero = newHero;
	}

	// Travels back and forth between positionA and positionB.
	public virtual void Update() {
		Vector3 target = headingToB ? positionB : positionA;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		// Exact equality works because MoveTowards lands on the target once it is within one step,
		// and the direction then flips.
		if (transform.position == target) headingToB = !headingToB;
	}

	public virtual void OnTriggerEnter2D(Collider2D other) {
		Hero victim = other.gameObject.GetComponent(typeof(Hero)) as Hero;
		// The damage is physical and is logged under the Pinwheel name with the verb "sliced".
		if (victim && victim.isAlive) victim.DealDamageAndLog(damage, ElementType.Physical, CombatLog.FormatStringWithColorTag("Pinwheel"), "sliced", victim.ui.combatLog.pinwheelTexture);
	}
}
