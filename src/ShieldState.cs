/// <summary>
/// The two positions of a shield: lowered (0), raised (1).
/// </summary>
[System.Serializable]
public enum ShieldState {
	Lowered = 0,
	Raised = 1
}
