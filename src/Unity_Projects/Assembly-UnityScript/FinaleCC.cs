using UnityEngine;

[System.Serializable]
public class FinaleCC : CutsceneController {

	public OldMan1 oldMan;
	public QuestGiver ladyT;
}
