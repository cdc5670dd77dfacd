using UnityEngine;

[System.Serializable]
public class WallBlock : MonoBehaviour {

	// [0] the block itself; [1..4] the joins up, right, down, left, switched on where a neighbouring wall exists
	public BoxCollider2D[] boxColliders;
}
