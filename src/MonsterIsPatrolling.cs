/*
 * Walks a living monster along and reverses it at a wall or a ledge found on layer 0.
 */
using UnityEngine;

[System.Serializable]
public class MonsterIsPatrolling : MonoBehaviour {

	public virtual void Update() {
		Monster monster = (Monster)GetComponent(typeof(Monster));
		if (!monster || !monster.isAlive) {
			return;
		}
		bool wallAhead = monster.monsterBodyCheck && Physics2D.OverlapPoint(monster.monsterBodyCheck.transform.position, 1 << 0);
		// No body check counts as no wall and no floor check counts as floor, so missing checks
		// never turn it.
		bool floorAhead = !monster.futureFloorCheck || Physics2D.OverlapPoint(monster.futureFloorCheck.transform.position, 1 << 0);
		if (wallAhead || !floorAhead) {
			Vector3 localScale = transform.localScale;
			localScale.x = -localScale.x;
			transform.localScale = localScale;
		}
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (body) {
			// Direction follows the scale sign, so a flip reverses the speed in the same frame.
			float direction = transform.localScale.x < 0 ? -1 : 1;
			body.velocity = new Vector2(direction * monster.baseMoveSpeed, body.velocity.y);
		}
	}
}
