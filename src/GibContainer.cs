/*
 * Links a Hero and a head object on one component.
 */
using UnityEngine;

[System.Serializable]
public class GibContainer : MonoBehaviour {

	public Hero hero;
	public GameObject head;
}
