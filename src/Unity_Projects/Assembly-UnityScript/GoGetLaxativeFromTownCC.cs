using UnityEngine;

[System.Serializable]
public class GoGetLaxativeFromTownCC : CutsceneController {

	public QuestGiver ladyT;
	public RhinoCat mrBigguns;
	public GameObject humanCage;
	public GameObject leaperGibs;
	public ExclamationMark exclamationMark;
	public GoGetLaxativeFromTownCCTrigger trigger;
}
