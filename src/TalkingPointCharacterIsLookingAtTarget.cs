using UnityEngine;

// While enabled (the NPC is speaking), turns the character that owns the talking point towards
// the talking point's lookAtTarget.
[System.Serializable]
public class TalkingPointCharacterIsLookingAtTarget : MonoBehaviour
{
	public virtual void Update ()
	{
		TalkingPoint talkingPoint = (TalkingPoint)GetComponent (typeof(TalkingPoint));
		if (!talkingPoint || !talkingPoint.lookAtTarget || !transform.parent)
			return;
		// The flipper sits on the parent character. Only its x facing changes, and nothing happens
		// if the parent has no flipper.
		ObjectIsFlipping flipper = (ObjectIsFlipping)transform.parent.GetComponent (typeof(ObjectIsFlipping));
		if (flipper)
			flipper.FlipTowardsX (talkingPoint.lookAtTarget.transform.position.x);
	}
}
