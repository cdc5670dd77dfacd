using UnityEngine;

// Old Man Mazaar's last line about Mr Bigguns: he conjures his elixir at laxativeSpawnPoint and
// throws it to the hero, who then carries the laxative for Mr Bigguns. Sits on the Conversation's
// GameObject; resumes the conversation when done, as AwardSouls does.
[System.Serializable]
public class GiveLaxativeToHero : ConversationEvent
{
	public Hero hero;
	public OldMan1 oldMan;
	public GameObject laxativePrefab;
	public GameObject laxative;

	public override void ExecuteEvent (Hero commandingHero)
	{
		hero = commandingHero;
		if (!oldMan && transform.parent)
			oldMan = (OldMan1)transform.parent.GetComponent (typeof(OldMan1));
		if (laxativePrefab && oldMan && oldMan.laxativeSpawnPoint) {
			laxative = (GameObject)Instantiate (laxativePrefab, oldMan.laxativeSpawnPoint.transform.position, Quaternion.identity);
			laxative.SetActive (true);
			Laxative l = (Laxative)laxative.GetComponent (typeof(Laxative));
			if (l && l.spawnSound)
				hero.ui.vm.PlaySoundEffect (l.spawnSound);
			Invoke ("ThrowLaxative", 0.5f);
			Invoke ("Finish", 1.25f);
		} else
			Finish ();
	}

	public virtual void ThrowLaxative ()
	{
		if (!laxative)
			return;
		Laxative l = (Laxative)laxative.GetComponent (typeof(Laxative));
		if (l && l.throwSound)
			hero.ui.vm.PlaySoundEffect (l.throwSound);
		Rigidbody2D body = laxative.GetComponent<Rigidbody2D> ();
		if (body)
			body.velocity = (Vector2)BaseballGrenade.GetDesiredVelocity (laxative.transform.position, hero.transform.position, 0.75f);
	}

	public virtual void Finish ()
	{
		if (laxative)
			Destroy (laxative);
		laxative = null;
		hero.ui.homeTownManager.heroHasLaxativeForBigguns = true;
		Conversation conversation = (Conversation)GetComponent (typeof(Conversation));
		conversation.eventBeingExecuted = null;
		conversation.Advance ();
	}
}
