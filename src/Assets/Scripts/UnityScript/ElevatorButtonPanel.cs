/*
 * Moves the elevator tagged "Elevator" between its doors. Activate works out which end it is at,
 * closes that door and aims for the other end. Update then moves it at speed units per second; on
 * arrival it flips isUp, swaps the sounds and opens the reached door with sparks.
 */
using UnityEngine;

[System.Serializable]
public class ElevatorButtonPanel : MonoBehaviour {

	public Vector3 elevatorTargetPosition;
	public bool isMoving;
	public float speed = 6;
	public Elevator elevator;

	// Sends the elevator to the other end of its shaft: the door it leaves closes, the door it reaches opens.
	public virtual void Activate(Hero hero) {
		// Presses while the elevator is moving are ignored.
		if (isMoving) return;
		elevator = GameObject.FindWithTag("Elevator").GetComponent(typeof(Elevator)) as Elevator;
		Vector3 position = elevator.transform.position;
		// isUp is recomputed from the nearer door rather than trusted: for example, 1 unit from
		// the top door and 9 from the bottom means up.
		elevator.isUp = Mathf.Abs(position.y - elevator.topDoor.transform.position.y) < Mathf.Abs(position.y - elevator.bottomDoor.transform.position.y);
		ElevatorDoor leaving = elevator.isUp ? elevator.topDoor : elevator.bottomDoor;
		ElevatorDoor reaching = elevator.isUp ? elevator.bottomDoor : elevator.topDoor;
		// Keeps the elevator's offset from its door: 0.5 above the leaving door means ending 0.5
		// above the reached one.
		elevatorTargetPosition = new Vector3(position.x, reaching.transform.position.y + (position.y - leaving.transform.position.y), position.z);
		leaving.Close();
		isMoving = true;
		if (elevator.startSound) elevator.startSound.Play();
		if (elevator.movingSound) elevator.movingSound.Play();
	}

	public virtual void Update() {
		if (!isMoving) return;
		elevator.transform.position = Vector3.MoveTowards(elevator.transform.position, elevatorTargetPosition, speed * Time.deltaTime);
		if (elevator.transform.position == elevatorTargetPosition) {
			isMoving = false;
			elevator.isUp = !elevator.isUp;
			if (elevator.movingSound) elevator.movingSound.Stop();
			if (elevator.endSound) elevator.endSound.Play();
			if (elevator.isUp) {
				elevator.topDoor.Open();
				if (elevator.sparksTop) elevator.sparksTop.Emit(20);
			} else {
				elevator.bottomDoor.Open();
				if (elevator.sparksBottom) elevator.sparksBottom.Emit(20);
			}
		}
	}
}
