/*
 * Runs a step-by-step control tutorial. BeginTutorial builds a list of instructions that fits the
 * input type and hero count, and shows the first one. Each LateUpdate watches for the input that
 * the current step expects and calls Advance, which moves position forward and redraws the text.
 * Once the final "all set" line is reached, a delayed BeginFadingOut fades the text and
 * background. When the fade ends, a PlayerPrefs flag is stored so that Start skips the tutorial on
 * later runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public GUIText instructionText;
	public GUITexture instructionBackground;
	/// <summary>
	/// Index into instructions for the current step; LateUpdate's switch reads the same value to
	/// choose which input to check.
	/// </summary>
	public int position;
	public List<string> instructions;
	public bool hasPressedA;
	public bool hasPressedD;
	public int spacebarPresses;
	public int leftClicks;
	/// <summary>
	/// These three times are used only by the non-mobile block step: the start time of the current
	/// hold, the release time, and the held time added up over all releases.
	/// </summary>
	public float rightClickStartTime;
	public float rightClickEndTime;
	public float rightClickTotalTime;
	public int upDownPresses;
	public bool fadingOut;
	public SmoothStepHelperRealTime ssh;
	public MyUI ui;
	public int mobileShieldToggles;
	public bool inventoryHasBeenShown;
	[NonSerialized]
	public static string blueColor = "00deff";

	public Tutorial()
	{
		instructions = new List<string>();
	}

	public virtual void BeginTutorial()
	{
		Hero hero = ui.hero;
		position = 0;
		hasPressedA = false;
		hasPressedD = false;
		spacebarPresses = 0;
		leftClicks = 0;
		rightClickStartTime = 0;
		rightClickEndTime = 0;
		rightClickTotalTime = 0;
		upDownPresses = 0;
		inventoryHasBeenShown = false;
		mobileShieldToggles = 0;
		fadingOut = false;
		ssh = null;
		// Every counter and the fade state are reset first, so calling BeginTutorial again starts
		// cleanly from step 0.
		instructions.Clear();
		string moveLeftName = hero.input.moveLeft.GetDisplayName(hero);
		string moveRightName = hero.input.moveRight.GetDisplayName(hero);
		string jumpName = hero.input.jump.GetDisplayName(hero);
		string blockName = hero.input.block.GetDisplayName(hero);
		string attackName = hero.input.attack.GetDisplayName(hero);
		string prevItemName = hero.input.prevItem.GetDisplayName(hero);
		string nextItemName = hero.input.nextItem.GetDisplayName(hero);
		string showInventoryName = hero.input.showInventory.GetDisplayName(hero);
		string showWeaponWheelName = hero.input.showWeaponWheel.GetDisplayName(hero);
		// On mobile there are four steps before the final line (move, jump, shield, attack), so
		// the attack step at index 3 leads straight to the ending.
		if (hero.mobileButtonArea)
		{
			instructions.Add("Welcome to Tallowmere.  To move, <color=#" + blueColor + ">roll your left thumb side to side</color>.");
			instructions.Add("To jump, <color=#" + blueColor + ">tap Jump</color>.  You can jump repeatedly in mid-air.");
		}
		else
		{
			instructions.Add("Welcome to Tallowmere.  To move, press <color=#" + blueColor + ">" + moveLeftName + "</color> and <color=#" + blueColor + ">" + moveRightName + "</color>.");
			instructions.Add("To jump, press <color=#" + blueColor + ">" + jumpName + "</color>.  You can jump repeatedly in mid-air.");
		}
		if (hero.mobileButtonArea)
		{
			// Screens 480 pixels tall or less get a shorter shield sentence.
			if (Screen.height <= 480)
			{
				instructions.Add("To toggle your shield, <color=#" + blueColor + ">tap the Shield button area</color>.");
			}
			else
			{
				instructions.Add("Blocking enemy attacks is important.  To toggle your shield, <color=#" + blueColor + ">tap the Shield button area</color>.");
			}
			instructions.Add("Lastly, to attack or use an item, <color=#" + blueColor + ">tap Attack</color>.");
		}
		else if (hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard)
		{
			instructions.Add("Blocking enemy attacks is important.  To block, hold <color=#" + blueColor + ">" + blockName + "</color>.");
			instructions.Add("To attack or use an item, press <color=#" + blueColor + ">" + attackName + "</color>.");
			instructions.Add("To quickly switch weapons or items, press <color=#" + blueColor + ">" + prevItemName + "</color> and <color=#" + blueColor + ">" + nextItemName + "</color>.");
			// A single hero gets inventory and Weapon Wheel steps (index 5 and 6), so the final
			// line is index 7. With more heroes the inventory step is the last one, and the final
			// line is index 6.
			if (hero.ui.gameInfo.heroes.Count == 1)
			{
				instructions.Add("To view your entire inventory, press <color=#" + blueColor + ">" + showInventoryName + "</color>.");
				instructions.Add("Lastly, to access your Weapon Wheel, hold <color=#" + blueColor + ">" + showWeaponWheelName + "</color>.");
			}
			else
			{
				instructions.Add("Lastly, to view your entire inventory, press <color=#" + blueColor + ">" + showInventoryName + "</color>.");
			}
		}
		else
		{
			instructions.Add("Blocking enemy attacks is important.  To block, hold <color=#" + blueColor + ">" + blockName + "</color>, or hold <color=#" + blueColor + ">Right-click</color>.");
			instructions.Add("To attack or use an item, press <color=#" + blueColor + ">" + attackName + "</color>, or <color=#" + blueColor + ">Left-click</color>.");
			instructions.Add("To quickly switch weapons or items, press <color=#" + blueColor + ">" + prevItemName + "</color>, <color=#" + blueColor + ">" + nextItemName + "</color>, or scroll your mousewheel.");
			if (hero.ui.gameInfo.heroes.Count == 1)
			{
				instructions.Add("To view your entire inventory, press <color=#" + blueColor + ">" + showInventoryName + "</color>.");
				instructions.Add("Lastly, to access your Weapon Wheel, hold either <color=#" + blueColor + ">" + showWeaponWheelName + "</color> or <color=#" + blueColor + ">Middle Mouse Button</color>.");
			}
			else
			{
				instructions.Add("Lastly, to view your entire inventory, press <color=#" + blueColor + ">" + showInventoryName + "</color>.");
			}
		}
		// Every variant ends with this line. Reaching it is what triggers the fade-out in
		// LateUpdate.
		instructions.Add("Great, you're all set.  Good luck!");
		UpdateText();
		instructionText.gameObject.SetActive(true);
		// The component is enabled here so that LateUpdate runs; when the fade finishes, it is
		// disabled again.
		GetComponent<Tutorial>().enabled = true;
		ResetAlphas();
	}

	public virtual void ResetAlphas()
	{
		Color color = instructionText.color;
		// Restores full opacity, since an earlier fade-out may have left the text transparent.
		color.a = 1;
		instructionText.color = color;
		Color backgroundColor = instructionBackground.color;
		backgroundColor.a = 0.3922f;
		instructionBackground.color = backgroundColor;
	}

	public virtual void Start()
	{
		// The flag exists only after a finished fade-out, so players who have completed the
		// tutorial never see it again.
		if (!PlayerPrefs.HasKey("FinishedTutorial"))
		{
			BeginTutorial();
		}
		else
		{
			GetComponent<Tutorial>().enabled = false;
		}
	}

	public virtual void UpdateText()
	{
		instructionText.text = instructions[position];
		UpdateSizes();
	}

	public virtual void UpdateSizes()
	{
		// Makes the background 20 pixels wider than the rendered text. For example, text 300 wide
		// gives a width of 320 and an x of −160, which centres the background on its transform.
		float width = instructionText.GetScreenRect().width + 20;
		Rect pixelInset = instructionBackground.pixelInset;
		pixelInset.width = width;
		instructionBackground.pixelInset = pixelInset;
		Rect centeredInset = instructionBackground.pixelInset;
		centeredInset.x = -(instructionBackground.pixelInset.width * 0.5f);
		instructionBackground.pixelInset = centeredInset;
	}

	public virtual void LateUpdate()
	{
		Hero hero = ui.hero;
		// Nothing advances or fades while the hero cannot act.
		if (hero.CanDoStuff())
		{
			// Each case counts a specific input and calls Advance once its threshold is met. Cases
			// 4–6 never advance on mobile.
			switch (position)
			{
			case 0:
				if (hero.mobileButtonArea)
				{
					if (hero.mobileMovementArea.movingLeft)
					{
						hasPressedA = true;
					}
					if (hero.mobileMovementArea.movingRight)
					{
						hasPressedD = true;
					}
				}
				else
				{
					if (HeroInput.GetActionDown(MimAction.MoveLeft, hero))
					{
						hasPressedA = true;
					}
					if (HeroInput.GetActionDown(MimAction.MoveRight, hero))
					{
						hasPressedD = true;
					}
				}
				// Pressing left and right can happen on different frames; both flags have to be
				// set.
				if (hasPressedA && hasPressedD)
				{
					Advance();
				}
				break;
			case 1:
				if (HeroInput.GetActionDown(MimAction.Jump, hero))
				{
					spacebarPresses++;
					if (spacebarPresses >= 5)
					{
						Advance();
					}
				}
				break;
			case 2:
				if (hero.mobileButtonArea)
				{
					if (HeroInput.GetActionUp(MimAction.ShieldBlock, hero))
					{
						mobileShieldToggles++;
						if (mobileShieldToggles >= 2)
						{
							Advance();
						}
					}
				}
				else
				{
					// The hold time of the current press is added to the stored total, so one
					// unbroken one-second hold advances before the key is released. For example, a
					// 0.6 s hold, a release and then a 0.4 s hold reach 1.0 and advance.
					float currentHoldTime = 0f;
					if (HeroInput.GetActionDown(MimAction.ShieldBlock, hero))
					{
						rightClickStartTime = Time.time;
					}
					if (HeroInput.GetAction(MimAction.ShieldBlock, hero))
					{
						currentHoldTime = Time.time - rightClickStartTime;
					}
					if (HeroInput.GetActionUp(MimAction.ShieldBlock, hero))
					{
						rightClickEndTime = Time.time;
						rightClickTotalTime += rightClickEndTime - rightClickStartTime;
					}
					if (!(rightClickTotalTime + currentHoldTime < 1))
					{
						Advance();
					}
				}
				break;
			case 3:
				if (HeroInput.GetActionDown(MimAction.Attack, hero))
				{
					leftClicks++;
					if (leftClicks >= 4)
					{
						Advance();
						// On mobile this Advance reaches the final line, so the fade is scheduled
						// 2.5 s later.
						if (hero.mobileButtonArea)
						{
							Invoke("BeginFadingOut", 2.5f);
						}
					}
				}
				break;
			case 4:
				// Either the item buttons or the mouse wheel count; four presses in any direction
				// are needed.
				if (!hero.mobileButtonArea && (UserInput.CycleWeaponUp(hero) || UserInput.CycleWeaponDown(hero)))
				{
					upDownPresses++;
					if (upDownPresses >= 4)
					{
						Advance();
					}
				}
				break;
			case 5:
				if (!hero.mobileButtonArea && (HeroInput.GetActionDown(MimAction.ShowInventory, hero) || (hero.mobileButtonArea && hero.mobileButtonArea.showInventoryDown) || (inventoryHasBeenShown && hero.ui.massiveGui.slidingDown)))
				{
					Advance();
					// With several heroes, or on mobile, this step leads to the final line, so the
					// fade is scheduled here.
					if (hero.ui.gameInfo.heroes.Count > 1 || hero.mobileButtonArea)
					{
						Invoke("BeginFadingOut", 2.5f);
					}
				}
				break;
			case 6:
				// Advances when the Weapon Wheel reports that it is hiding.
				if (!hero.mobileButtonArea && hero.ui.weaponWheel.hiding)
				{
					Advance();
					Invoke("BeginFadingOut", 2.5f);
				}
				break;
			}
			if (fadingOut)
			{
				Color color = instructionText.color;
				// Both alphas ease from their starting values down to 0, driven by ssh over its
				// one-second duration.
				color.a = Mathf.SmoothStep(1f, 0f, ssh.GetPercentage());
				instructionText.color = color;
				Color backgroundColor = instructionBackground.color;
				backgroundColor.a = Mathf.SmoothStep(0.3922f, 0f, ssh.GetPercentage());
				instructionBackground.color = backgroundColor;
				if (ssh.IsDone())
				{
					// The flag is written and saved only once the fade has fully finished.
					PlayerPrefs.SetInt("FinishedTutorial", 1);
					PlayerPrefs.Save();
					instructionText.gameObject.SetActive(false);
					GetComponent<Tutorial>().enabled = false;
				}
			}
		}
	}

	public virtual void BeginFadingOut()
	{
		fadingOut = true;
		// Sets ssh, which the fade code in LateUpdate needs, so fadingOut is only turned on here,
		// together with it.
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1f);
	}

	public virtual void Advance()
	{
		// Advance does no bounds check; each caller stops advancing once the final line is
		// reached.
		position++;
		UpdateText();
	}

	public virtual void Main()
	{
	}
}
