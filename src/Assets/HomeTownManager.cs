/*
 * Holds inspector-set references to two home town characters plus boolean flags for their story
 * states; it defines no methods.
 */
using UnityEngine;

[System.Serializable]
public class HomeTownManager : MonoBehaviour {

	public QuestGiver ladyT;
	public RhinoCat mrBigguns;
	public bool showLadyT;
	public bool showMrBigguns;
	public bool biggunsNeedsLaxative;
	public bool heroHasLaxativeForBigguns;
	public bool biggunsIsDead;
	public bool ladyTIsCaged;
	public bool ladyTHasEscapedFromCage;
	public bool ladyTHasReturnedHomeFromCage;
}
