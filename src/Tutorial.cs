using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public GUIText instructionText;
	public GUITexture instructionBackground;
	public int position;
	public List<string> instructions;
	public bool hasPressedA;
	public bool hasPressedD;
	public int spacebarPresses;
	public int leftClicks;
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
		if ((bool)hero.mobileButtonArea)
		{
			instructions.Add("Welcome to Tallowmere.  To move, <color=#" + blueColor + ">roll your left thumb side to side</color>.");
			instructions.Add("To jump, <color=#" + blueColor + ">tap Jump</color>.  You can jump repeatedly in mid-air.");
		}
		else
		{
			instructions.Add("Welcome to Tallowmere.  To move, press <color=#" + blueColor + ">" + moveLeftName + "</color> and <color=#" + blueColor + ">" + moveRightName + "</color>.");
			instructions.Add("To jump, press <color=#" + blueColor + ">" + jumpName + "</color>.  You can jump repeatedly in mid-air.");
		}
		if ((bool)hero.mobileButtonArea)
		{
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
		instructions.Add("Great, you're all set.  Good luck!");
		UpdateText();
		instructionText.gameObject.SetActive(true);
		GetComponent<Tutorial>().enabled = true;
		ResetAlphas();
	}

	public virtual void ResetAlphas()
	{
		int num = 1;
		Color color = instructionText.color;
		color.a = num;
		instructionText.color = color;
		float num3 = 0.3922f;
		Color color3 = instructionBackground.color;
		color3.a = num3;
		instructionBackground.color = color3;
	}

	public virtual void Start()
	{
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
		float width = instructionText.GetScreenRect().width + 20;
		Rect pixelInset = instructionBackground.pixelInset;
		pixelInset.width = width;
		instructionBackground.pixelInset = pixelInset;
		float num2 = -(instructionBackground.pixelInset.width * 0.5f);
		Rect pixelInset3 = instructionBackground.pixelInset;
		pixelInset3.x = num2;
		instructionBackground.pixelInset = pixelInset3;
	}

	public virtual void LateUpdate()
	{
		Hero hero = ui.hero;
		if (hero.CanDoStuff())
		{
			int num = position;
			switch (num)
			{
			case 0:
				if ((bool)hero.mobileButtonArea)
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
				if ((bool)hero.mobileButtonArea)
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
					float num2 = 0f;
					if (HeroInput.GetActionDown(MimAction.ShieldBlock, hero))
					{
						rightClickStartTime = Time.time;
					}
					if (HeroInput.GetAction(MimAction.ShieldBlock, hero))
					{
						num2 = Time.time - rightClickStartTime;
					}
					if (HeroInput.GetActionUp(MimAction.ShieldBlock, hero))
					{
						rightClickEndTime = Time.time;
						rightClickTotalTime += rightClickEndTime - rightClickStartTime;
					}
					if (!(rightClickTotalTime + num2 < 1))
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
						if ((bool)hero.mobileButtonArea)
						{
							Invoke("BeginFadingOut", 2.5f);
						}
					}
				}
				break;
			case 4:
				if (!(bool)hero.mobileButtonArea && (UserInput.CycleWeaponUp(hero) || UserInput.CycleWeaponDown(hero)))
				{
					upDownPresses++;
					if (upDownPresses >= 4)
					{
						Advance();
					}
				}
				break;
			case 5:
				if (!(bool)hero.mobileButtonArea && (HeroInput.GetActionDown(MimAction.ShowInventory, hero) || ((bool)hero.mobileButtonArea && hero.mobileButtonArea.showInventoryDown) || (inventoryHasBeenShown && hero.ui.massiveGui.slidingDown)))
				{
					Advance();
					if (hero.ui.gameInfo.heroes.Count > 1 || (bool)hero.mobileButtonArea)
					{
						Invoke("BeginFadingOut", 2.5f);
					}
				}
				break;
			case 6:
				if (!(bool)hero.mobileButtonArea && hero.ui.weaponWheel.hiding)
				{
					Advance();
					Invoke("BeginFadingOut", 2.5f);
				}
				break;
			}
			if (fadingOut)
			{
				float num3 = Mathf.SmoothStep(1f, 0f, ssh.GetPercentage());
				Color color = instructionText.color;
				color.a = num3;
				instructionText.color = color;
				float num5 = Mathf.SmoothStep(0.3922f, 0f, ssh.GetPercentage());
				Color color3 = instructionBackground.color;
				color3.a = num5;
				instructionBackground.color = color3;
				if (ssh.IsDone())
				{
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
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1f);
	}

	public virtual void Advance()
	{
		position++;
		UpdateText();
	}

	public virtual void Main()
	{
	}
}
