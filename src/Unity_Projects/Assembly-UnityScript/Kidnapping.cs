using UnityEngine;

[System.Serializable]
public class Kidnapping : CutsceneController {

	public KidnappingTrigger trigger;
	public NPC ladyT;
	public RhinoCat mrBigguns;
}
