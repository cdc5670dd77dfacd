/// <summary>
/// Which part of a hydra is meant: its head or its body.
/// </summary>
[System.Serializable]
public enum HydraBodyPart {
	Head = 0,
	Body = 1
}
