/*
 * Shows short-lived text popups that rise from a physics-driven anchor, grow to their target size,
 * then fade out and go back to a pool. CreateFloatingText takes an instance from the hero's pool
 * manager, reuses or creates its Rigidbody2D anchor, sets the text and color, and starts the font
 * at size 1 before calling Float. Float picks an upward force and a lifetime from the target font
 * size, pushes the anchor, and schedules FadeOutText. Each frame, Update pins the text to the
 * anchor's screen position and grows the font; once fadingOut is set it lowers alpha until ssh
 * finishes, then returns the object to the pool.
 */
using UnityEngine;

[System.Serializable]
public class FloatingText : MonoBehaviour
{
	public GameObject rigidbodyPrefab;
	public GameObject anchor;
	public SmoothStepHelper ssh;
	public float duration;
	[System.NonSerialized]
	public static Color HeartColor = new Color(36f/255f,236f/255f,46f/255f, 0.9f);
	[System.NonSerialized]
	public static Color KeyColor = new Color(240f/255f,229f/255f,41f/255f, 0.9f);
	[System.NonSerialized]
	public static Color CoinColor = new Color(1f,239f/255f,88f/255f, 0.9f);
	[System.NonSerialized]
	public static Color OgreBottleColor = new Color(179f/255f,114f/255f,218f/255f, 0.9f);
	[System.NonSerialized]
	public static Color SoulColor = new Color(0f, 178f/255f, 214f/255f, 0.9f);
	public SmoothStepHelper sshFontSize;
	
	[System.NonSerialized]
	public static int DefaultFontSize = 15;
	[System.NonSerialized]
	public static int CoinFontSize = 14;
	[System.NonSerialized]
	public static int EnemySlainFontSize = 18;
	[System.NonSerialized]
	public static int BlockedFontSize = 14;
	[System.NonSerialized]
	public static int DamageDealtFontSize = 14;
	[System.NonSerialized]
	public static int HealthReceivedFontSize = 17;
	[System.NonSerialized]
	public static int TreasureChestLootFontSize = 17;
	[System.NonSerialized]
	public static int StunnedFontSize = 19;
	[System.NonSerialized]
	public static int SmallKeyFontSize = 18;
	[System.NonSerialized]
	public static int SoulFontSize = 18;
	[System.NonSerialized]
	public static int WarningFontSize = 19;
	[System.NonSerialized]
	public static int HeroTookDamageFontSize = 17;
	[System.NonSerialized]
	public static int PotionConsumptionFontSize = 15;

	/// <summary>
	/// Target size that Update grows the text toward, starting from 1.
	/// </summary>
	public int properFontSize;
	public GUIText text;
	/// <summary>
	/// Stays false until FadeOutText runs; Update only touches alpha while it is true.
	/// </summary>
	public bool fadingOut;

	public Color greenColor;
	public Color goldColor;
	public Color xpColor;
	public Color heartColor;
	public Color keyColor;
	public Color coinColor;
	public Color ogreBottleColor;
	public Color soulColor;

    static public void CreateFloatingText(Vector3 pos, string text, Color color, int fontSize, Hero hero) {
        FloatingText f = hero.ui.poolManager.PutFloatingTextAtPosition(pos);

        // The anchor is created once per pooled instance and then kept; on reuse it is moved, and
        // if it was inactive it is reactivated with zero velocity.
        if (!f.anchor)
            f.anchor = (GameObject)Instantiate(f.rigidbodyPrefab, pos, Quaternion.identity);
        else
        {
            f.anchor.transform.position = pos;
            if (!f.anchor.gameObject.activeSelf)
            {
                f.anchor.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                f.anchor.gameObject.SetActive(true);
            }
        }

        f.text.text = text;
        f.text.color = color;
		// Starting at 1 lets Update grow the text to properFontSize over the first quarter of the
		// lifetime.
		f.text.fontSize = 1;
		f.properFontSize = fontSize;
        f.Float();
    }

    public static string FormatDamageForText(int damageAmount)
    {
        // Negates the amount for display, e.g. 12 becomes "-12 Health".
        return (-damageAmount).ToString() + " Health";
    }

    public virtual void Float() {
        fadingOut = false;
        anchor.transform.parent = transform.parent;
        transform.position = Vector3.zero;
		
        // Example: a force of 550 with size 18 becomes 715 and a lifetime of 0.8 s, so the text
        // grows over 0.2 s and starts fading at 0.8 s.
        float force = Random.Range(500f,600f);
		if (properFontSize >= 18)
		{
			force *= 1.3f;
			duration = 0.8f;
		}
		else if (properFontSize <= 14)
		{
			force *= 0.7f;
			duration = 0.5f;
		}
		else
			duration = 0.6f;
		
		sshFontSize = SmoothStepHelper.CreateWithDuration(duration * 0.25f);
        // Clearing velocity first means a reused anchor's leftover motion does not add to the new
        // push; the sideways part is random between -125 and 125.
        anchor.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        anchor.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-125f,125f),force));
		// Invoke finds the method by its string name, so renaming FadeOutText breaks this without
		// any compile error.
		Invoke("FadeOutText", duration);
	}	
	
	public virtual void Update () {
		float startingAlpha = 1f;
		float endingAlpha = 0f;
		// Converts the anchor's world position to screen pixels so the text follows the anchor as
		// physics moves it.
		Vector3 worldPos = Camera.main.WorldToScreenPoint(anchor.transform.position);
		this.GetComponent<GUIText>().pixelOffset = new Vector2(worldPos.x, worldPos.y);
		
		// Fix font size if we are transitioning to new value
		text.fontSize = (int) Mathf.SmoothStep(1,properFontSize,sshFontSize.GetPercentage());
		
		if (fadingOut == true)
		{		
			// Alpha eases from 1 to 0, replacing the preset 0.9, while the RGB values are kept.
			float stepValue = Mathf.SmoothStep(startingAlpha, endingAlpha, ssh.GetPercentage());
			Color newColor = this.GetComponent<GUIText>().color;
			newColor.a = stepValue;
			this.GetComponent<GUIText>().color = newColor;
			
			if (ssh.IsDone())
				DestroyTextAndAnchor();
		}
	}
	
	public virtual void DestroyTextAndAnchor()
	{
		((PooledObject) GetComponent(typeof(PooledObject))).AddToPool();
	}
	
	public virtual void FadeOutText() {
		fadingOut = true;
		// The fade takes 60% of the lifetime, e.g. 0.48 s when the lifetime is 0.8 s.
		ssh = SmoothStepHelper.CreateWithDuration(duration * 0.6f);
	}
}
