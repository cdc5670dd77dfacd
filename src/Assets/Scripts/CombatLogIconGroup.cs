/*
 * Holds three icon textures that form one combat log row.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CombatLogIconGroup : MonoBehaviour {
	public GUITexture icon1;
	public GUITexture icon2;
	public GUITexture icon3;
}
