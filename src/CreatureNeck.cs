using UnityEngine;

//aims the head of a creature; sits on hero.neck and is disabled while the hero drinks a potion.
[System.Serializable]
public class CreatureNeck : MonoBehaviour {
}
