/*
 * Turns raw touch input into per-frame virtual button flags (jump, attack, shield, interact, menu
 * navigation, escape, confirm, pause, inventory, weapon wheel, high-score paging) and keeps the
 * on-screen control overlay in step with the hero and UI state. Start adapts anchors and positions
 * to the screen's aspect ratio once. Each Update clears the flags, hit-tests every touch against
 * regions given as fractions of the screen size, and picks one of three layouts: menu
 * (trianglePanel active), weapon wheel, or normal play. It then derives release flags, tints the
 * buttons and shows or hides panels. LateUpdate runs after all Updates and reconciles labels and
 * visibility with the hero and UI.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MobileButtonArea : MonoBehaviour
{
	/// <summary>
	/// Every method dereferences these references without null checks, so they must be assigned
	/// before Start runs.
	/// </summary>
	public Hero hero;
	public MobileMovementArea movementArea;
	public Text shieldText;
	
	/// <summary>
	/// In each pair, the plain flag is true on every frame a touch holds the button (Began, Moved
	/// or Stationary), and the Down flag only on the frame the touch begins.
	/// </summary>
	public bool jump = false;
	public bool jumpDown = false;
	
	public bool attack = false;
	public bool attackDown = false;
	/// <summary>
	/// True only on the frame when attack was held in the previous Update and is not held in this
	/// one.
	/// </summary>
	public bool attackUp = false;
	
	/// <summary>
	/// Unlike the other flags, shield is not cleared at the start of Update, so it stays latched
	/// across frames until a new touch toggles it or an attack starts.
	/// </summary>
	public bool shield = false;
	public bool shieldDown = false;
	public bool shieldUp = false;

	public bool interact = false;
	public bool interactDown = false;
	
	/// <summary>
	/// Set only on a touch's Began frame, so it has no held counterpart.
	/// </summary>
	public bool nextItemDown = false;
	
	public GameObject panel;
	public Image top;
	public Image bottomLeft;
	public Image bottomRight;
	public Text bottomLeftText;

	public RectTransform interactPanel;
	public Image interactImage;

	public GameObject iconsContainer;
	
	public Image changeItemIcon;
	
	public Text pauseText;
	public Image inventoryIcon;
	public Image wheelIcon;

	public Image wheelIconGlow;

	public GameObject trianglePanel;
	public Image triangleUpImage;
	public Image triangleDownImage;
	public bool triangleUp = false;
	public bool triangleUp_Down = false;
	public bool triangleDown = false;
	public bool triangleDown_Down = false;

	public Image escapeImage;
	public bool escape = false;
	public bool escapeDown = false;
	
	public Image confirmImage;
	public bool confirm = false;
	public bool confirmDown = false;

	public bool showInventory = false;
	public bool showInventoryDown = false;

	public bool pause = false;
	public bool pauseDown = false;

	public bool wheel = false;
	public bool wheelDown = false;

	/// <summary>
	/// Set on the Began frame of a touch at or above the high-score bar, depending on which side of
	/// the bar's center it lands.
	/// </summary>
	public bool highScoreLeftDown = false;
	public bool highScoreRightDown = false;
	
	public GameObject youAcquiredAnItem;
	/// <summary>
	/// Start sets both of these to true.
	/// </summary>
	public bool needToShowHowToSwitchItems = false;
	public GameObject youAcquiredAGarment;
	public bool needToShowHowToOpenInventory = false;
	
	public GameObject massiveGuiButtonsContainer;
	public GameObject massiveGuiCancelObject;
	public Text massiveGuiCancelText;
	public GameObject massiveGuiConfirmObject;
	public Text massiveGuiConfirmText;
	
	/// <summary>
	/// Set by Start when height/width is at least 0.7 (for example 768/1024 = 0.75 counts,
	/// 1080/1920 = 0.5625 does not), and Update's interact and shield thresholds depend on it.
	/// </summary>
	public bool screenIsFourThree;
	
	/// <summary>
	/// Turning trianglePanel on before turning it off makes its components run Unity's enable and
	/// disable callbacks, and Awake if it was never active, before it ends up hidden.
	/// </summary>
	public virtual void DisableGameObjects()
	{
		trianglePanel.SetActive(true);
		trianglePanel.SetActive(false);
		
		iconsContainer.SetActive(false);
		panel.SetActive(false);
		
		interactImage.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// On a screen that is 1080 pixels high, the movement triangles end up 270 pixels up on a
	/// 4:3-like screen (0.25) or about 360 pixels up on a wider one (0.333).
	/// </summary>
	public virtual void Start()
	{
		if(((Screen.height*1.0f) / (Screen.width*1.0f)) >= 0.7f)
		{
			screenIsFourThree = true;
			// Only the y anchors move: the interact panel sits at 58% of the height and the
			// control panel at 29%, and both x anchors keep their values.
			interactPanel.anchorMin = new Vector2(interactPanel.anchorMin.x, 0.58f);
			interactPanel.anchorMax = new Vector2(interactPanel.anchorMax.x, 0.58f);
			(panel.GetComponent(typeof(RectTransform)) as RectTransform).anchorMin = new Vector2((panel.GetComponent(typeof(RectTransform)) as RectTransform).anchorMin.x, 0.29f);
			(panel.GetComponent(typeof(RectTransform)) as RectTransform).anchorMax = new Vector2((panel.GetComponent(typeof(RectTransform)) as RectTransform).anchorMax.x, 0.29f);
			movementArea.movementTriangles.anchoredPosition = new Vector2(movementArea.movementTriangles.anchoredPosition.x, (Screen.height*0.25f));
		}
		else
		{
			screenIsFourThree = false;
			movementArea.movementTriangles.anchoredPosition = new Vector2(movementArea.movementTriangles.anchoredPosition.x, (Screen.height*0.333f));
		}
		
		hero.ui.weaponWheel.normalModeText.fontSize = 32;
		hero.ui.weaponWheel.editModeText.fontSize = 32;
		
		needToShowHowToSwitchItems = true;
		needToShowHowToOpenInventory = true;
		
		// Activates the interact image's parent so that the later show and hide calls on
		// interactImage itself take effect on screen.
		interactImage.transform.parent.gameObject.SetActive(true);
		
		// Show the panel.
		panel.SetActive(true);
	}
	
	/// <summary>
	/// Returns true as soon as any touch in this frame is in its Began phase, and false when there
	/// are no touches. It is static, so it needs no instance.
	/// </summary>
	public static bool AnyTouchDown()
	{
		bool touching = false;
		if(UnityEngine.Input.touchCount > 0)
		{
			for(int i = 0 ; i < UnityEngine.Input.touches.Length ; i++)
				if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
				{
					touching = true;
					break;
				}
		}
		
		return touching;
	}
	
	public virtual void Update()
	{
		// Record the current attack and shield states because
		// we'll need to use them to determine if the player
		// released the attack or shield button.
		var oldAttackState = attack;
		var oldShieldState = shield;
		
		// Toggle these two off because they only act as one-frame 'slaps,' and should
		// not stay true for an indefinite number of frames.
		jump = false;
		jumpDown = false;
		
		// Same as previous comment, but this time, it logically applies to all 'ActionDown' booleans.
		attack = false;
		attackDown = false;
		attackUp = false;
		
		// shield is deliberately left out of this reset, since it works as a toggle.
		shieldDown = false;
		shieldUp = false;
		
		interact = false;
		interactDown = false;
		
		nextItemDown = false;
		
		triangleUp = false;
		triangleUp_Down = false;
		triangleDown = false;
		triangleDown_Down = false;
		
		escape = false;
		escapeDown = false;
		
		confirm = false;
		confirmDown = false;
		
		showInventory = false;
		showInventoryDown = false;
		
		pause = false;
		pauseDown = false;
		
		wheel = false;
		wheelDown = false;
		
		highScoreLeftDown = false;
		highScoreRightDown = false;
		
		// Moves this object's transform every frame to the world point under 85% of the screen
		// width and 33% of the height, using Camera.main.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector2((Screen.width*0.85f), (Screen.height*0.33f)));
		
		// The triangle panel appears only once the big menu is active and not sliding, and hides
		// when the menu is inactive or sliding down. While the menu slides up, the panel keeps
		// whatever state it had.
		if(hero.ui.massiveGui.gameObject.activeSelf &&
		   !trianglePanel.activeSelf &&
		   !hero.ui.massiveGui.slidingDown &&
		   !hero.ui.massiveGui.slidingUp)
			trianglePanel.SetActive(true);
		else if((!hero.ui.massiveGui.gameObject.activeSelf ||
				 hero.ui.massiveGui.slidingDown) 
				&& trianglePanel.activeSelf)
			trianglePanel.SetActive(false);
		
		// Detect touch input.
		if(UnityEngine.Input.touchCount > 0)
		{
			// Loop through the touches to determine which button was hit.
			for(int i = 0 ; i < UnityEngine.Input.touches.Length ; i++)
			{
				// A negative x is mirrored against the screen width. For example, with x = -100
				// and a width of 1000, the value becomes 100 and then |100 - 1000| = 900.
				Vector2 fp = UnityEngine.Input.touches[i].position;
				if(!(fp.x >= 0))
				{
					fp.x = fp.x * -1;
					fp.x = Mathf.Abs(fp.x - Screen.width);
				}
				
				// This high-score check is not part of the layout chain below, so the same touch
				// can also hit a button in the active layout.
				if(hero.ui.highScoresGUI.gameObject.activeSelf &&
				   UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
				{
					var barBounds = hero.ui.highScoresGUI.kittens.GetScreenRect();
					// The hit area starts 50 pixels below the bar's bottom edge. A touch exactly
					// on the bar's center x sets neither flag.
					if(fp.y >= (barBounds.yMin - 50))
					{
						if(fp.x < barBounds.center.x)
							highScoreLeftDown = true;
						else if(fp.x > barBounds.center.x)
							highScoreRightDown = true;
					}
					else if(hero.ui.highScoresGUI.mobileQuickRestart.activeSelf &&
							fp.y <= Screen.height*0.333f)
					{
						// The quick-restart area is the bottom third of the screen: the left half
						// requests a return home and the right half a quick restart.
						if(fp.x < Screen.width*0.5f)
						{
							hero.ui.youHaveDied.mobileDoReturnHome = true;
						}
						else if(fp.x >= Screen.width*0.5f)
						{
							hero.ui.youHaveDied.mobileDoQuickRestart = true;
						}
					}
				}
				
				// The three layouts below are exclusive for each touch: the menu when
				// trianglePanel is active, otherwise the weapon wheel when it is open, otherwise
				// normal play.
				if(trianglePanel.activeSelf)
				{

					// Check the escape button.
					if(fp.y <= Screen.height * 0.1f &&
					   fp.x >= Screen.width*0.167f &&
					   fp.x <= Screen.width*0.5f)
					{
						// The escape strip covers the bottom 10% of the height and x from 16.7% to
						// 50%. It is tested first, so a touch at exactly x = 50% counts as escape
						// and not as confirm.
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							escapeDown = true;
							escape = true;
						}
						else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
								UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
						{
							escapeDown = false;
							escape = true;
						}
					}
					else
					{
						MassiveGuiPanelItem item = null;
						// Finds the first active item whose background screen rect contains the
						// touch. Items win over the triangle column and over the confirm strip.
						var en = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(hero.ui.massiveGui.currentCategory.items);
						while(en.MoveNext())
						{
							var curItem = en.Current as MassiveGuiPanelItem;
							if(curItem.gameObject.activeSelf)
							{	
								var bounds = curItem.background.GetScreenRect();
								
								if(bounds.Contains(fp))
								{
									item = curItem;
									break;
								}
							}
						}
						
						if(item)
						{
							// Only a new touch selects the item and plays the sound, so dragging
							// across items does not change the selection.
							if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
							{
								hero.ui.massiveGui.currentCategory.SetSelectedItem(item);
								hero.ui.vm.PlaySoundEffect(hero.ui.massiveGui.leftPanel.itemUpDownSound);
							}
						}
						else
						{
							// This is the leftmost 12.5% column. Touches at 55% of the height or
							// above mean up, lower ones mean down, and exactly 55% goes to up
							// because that test runs first.
							if(fp.x <= Screen.width*0.125f)
							{
								if(fp.y >= Screen.height*0.55f)
								{
									if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
									{
										triangleUp_Down = true;
										triangleUp = true;
									}
									else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
											UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
									{
										triangleUp_Down = false;
										triangleUp = true;
									}
								}
								else if(fp.y <= Screen.height*0.55f)
								{
									if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
									{
										triangleDown_Down = true;
										triangleDown = true;
									}
									else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
											UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
									{
										triangleDown_Down = false;
										triangleDown = true;
									}
								}
							}
							else
							{
								// Check the confirm button.
								if(fp.y <= Screen.height * 0.1f &&
								   fp.x >= Screen.width*0.5f &&
								   fp.x <= Screen.width*0.833f)
								{
									// The confirm strip covers the bottom 10% of the height and x
									// from 50% to 83.3%, and only counts when no menu item was
									// hit.
									if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
									{
										confirmDown = true;
										confirm = true;
									}
									else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
											UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
									{
										confirmDown = false;
										confirm = true;
									}
								}
							}
						}
					}
				}
				else if(hero.ui.weaponWheel.IsActive())
				{
					// Close weapon wheel.
					if(fp.x >= UnityEngine.Screen.width*0.5f &&
					   fp.x <= UnityEngine.Screen.width*0.65f &&
					   fp.y <= UnityEngine.Screen.height*0.1f)
					{
						// Closing the wheel here also clears Unity's input axes for the frame, and
						// it drops any wheel flags set earlier in this loop.
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							UnityEngine.Input.ResetInputAxes();
							wheelDown = false;
							wheel = false;
							
							hero.ui.weaponWheel.mobileShowWheel = false;
						}
					}
					// Deny.
					else if(fp.x >= UnityEngine.Screen.width*0.4f &&
							fp.x <= UnityEngine.Screen.width*0.5f &&
							fp.y <= UnityEngine.Screen.height*0.1f)
					{
						// Besides closing the wheel, this strip (x from 40% to 50%, bottom 10%)
						// raises pause, for new touches and held ones alike.
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							pauseDown = true;
							pause = true;
							
							hero.ui.weaponWheel.mobileShowWheel = false;
						}
						else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
								UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
						{
							pauseDown = false;
							pause = true;
							
							hero.ui.weaponWheel.mobileShowWheel = false;
						}
					}
					// Select weapon wheel item.
					else
					{
						// Check interact.
						if(interactImage.gameObject.activeSelf &&
						   fp.x >= UnityEngine.Screen.width*0.8f &&
						   fp.y >= UnityEngine.Screen.height*(screenIsFourThree ? 0.53f : 0.61f))
						{
							// Interact in wheel mode needs a visible interact image, x at 80% of
							// the width or more, and y above 53% (4:3) or 61% (wider) of the
							// height.
							if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
							{
								interactDown = true;
								interact = true;
							}
							else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
									UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
							{
								interactDown = false;
								interact = true;
							}
						}
						else
						{
							// The wheel's hit box is a square band centered horizontally, as wide
							// as 80% of the screen height and covering y from 10% to 90%. On a
							// 1920x1080 screen that is x from 528 to 1392 and y from 108 to 972.
							var diameterInPixels = Screen.height*0.8f;
							
							if(fp.y >= Screen.height*0.1f &&
							   fp.y <= Screen.height*0.9f &&
							   fp.x >= (Screen.width*0.5f - (diameterInPixels)*0.5f) &&
							   fp.x <= (Screen.width*0.5f + (diameterInPixels)*0.5f))
							{
								if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began ||
								   UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved)
								{
									// Maps the touch to -40..40 on each axis across the whole
									// screen, not across the band. For example, x = 1392 of 1920
									// gives 0.725, which becomes -40 + 80*0.725 = 18. Stationary
									// touches leave the last position unchanged.
									hero.ui.weaponWheel.mobileTouchPosition = new Vector2(Mathf.Lerp(-(40), 40, Mathf.InverseLerp(0, Screen.width*1, fp.x)), Mathf.Lerp(-(40), 40, Mathf.InverseLerp(0, Screen.height*1, fp.y)));
								}
							}
							// Close the wheel when touching outside of it.
							else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
							{
								wheelDown = false;
								wheel = false;
								
								hero.ui.weaponWheel.mobileShowWheel = false;
							}
						}
					}
				}
				else
				{
					// Check next item.
					if(fp.x >= UnityEngine.Screen.width*0.34f &&
					   fp.x <= UnityEngine.Screen.width*0.42f &&
					   fp.y <= UnityEngine.Screen.height*0.1f)
					{
						// Bottom-strip buttons in play mode: next item covers x 34–42%, pause
						// 42–50%, inventory 50–58% and wheel 58–66%. Inventory is tested before
						// pause, so x = 50% exactly opens the inventory.
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							nextItemDown = true;
						}
					}
					// Check inventory.
					else if(fp.x >= UnityEngine.Screen.width*0.5f &&
						fp.x <= UnityEngine.Screen.width*0.58f &&
						fp.y <= UnityEngine.Screen.height*0.1f)
					{
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							showInventoryDown = true;
							showInventory = true;
							
							// Records for the tutorial that the inventory has been opened.
							hero.ui.tutorial.inventoryHasBeenShown = true;
						}
						else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
						        UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
						{
							showInventoryDown = false;
							showInventory = true;
						}
					}
					// Check pause.
					else if(fp.x >= UnityEngine.Screen.width*0.42f &&
					   fp.x <= UnityEngine.Screen.width*0.5f &&
					   fp.y <= UnityEngine.Screen.height*0.1f)
					{
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							pauseDown = true;
							pause = true;
						}
						else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
						        UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
						{
							pauseDown = false;
							pause = true;
						}
					}
					// Check wheel.
					else if(fp.x >= UnityEngine.Screen.width*0.58f &&
						fp.x <= UnityEngine.Screen.width*0.66f &&
						fp.y <= UnityEngine.Screen.height*0.1f)
					{
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							wheelDown = true;
							wheel = true;
						}
					}
					// Check left.
					else if(fp.x <= UnityEngine.Screen.width*0.2f)
					{
						// In the left 20% column, only a new touch in the top quarter of the
						// screen counts here, and it acts as next item.
						if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
						{
							if(fp.y >= UnityEngine.Screen.height*0.75f)
							{
								nextItemDown = true;
							}
						}
					}
					// Check right.
					else if(fp.x > UnityEngine.Screen.width*0.5f)
					{
						// This point splits the right half of the screen. Above its y (29% or 32%
						// of the height) is the shield area. Below it, x up to 85.5% of the width
						// is attack and anything further right is jump. On 1920x1080 (wide) the
						// split is at y 345.6 and x 1641.6.
						var interactControllerBufferPosition = new UnityEngine.Vector3(UnityEngine.Screen.width*0.855f, UnityEngine.Screen.height*(screenIsFourThree ? 0.29f : 0.32f), 0);
						
						if(interactImage.gameObject.activeSelf)
						{
							// When the interact image is visible, the band from 66% (wide) or 58%
							// (4:3) of the height upward belongs to interact. The continue then
							// skips the shield test for this touch.
							if(fp.y >= UnityEngine.Screen.height*(!screenIsFourThree ? 0.66f : 0.58f))
							{
								if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
								{
									interactDown = true;
									interact = true;
								}
								else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
								        UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
								{
									interactDown = false;
									interact = true;
								}
								
								continue;
							}
						}
						
						if(fp.y >= interactControllerBufferPosition.y)
						{
							// Shield touches are ignored entirely while the hero cannot act, so
							// the latched state cannot change then.
							if(hero.CanDoStuff())
							{
								if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
								{
									// We only want to remove the shield if hero.CanDoStuff(), don't want to 'open' the menu's with the shield button.
									if(shield)
										shieldUp = true;
									
									// A new touch flips the latch. If the shield was off,
									// shieldDown and shield both become true. If it was on,
									// shieldUp is raised and both become false.
									shieldDown = !shield;
									shield = shieldDown;
								}
								else if(shield)
								{	
									if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
									   UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
									{
										shieldDown = false;
										shield = true;
									}
								}
							}
						}
						else if(fp.x <= interactControllerBufferPosition.x)
						{
							if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
							{
								attackDown = true;
								attack = true;
							}
							else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
							        UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
							{
								attackDown = false;
								attack = true;
							}
						}
						else if(fp.x > interactControllerBufferPosition.x)
						{
							if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Began)
							{
								jumpDown = true;
								jump = true;
							}
							else if(UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Moved ||
							        UnityEngine.Input.touches[i].phase == UnityEngine.TouchPhase.Stationary)
							{
								jumpDown = false;
								jump = true;
							}
						}
					}
				}
			}
		}
		
		// Since the player released the attack & shield buttons, toggle the 'Up' booleans so our components know they've been released.
		if(oldAttackState == true && attack == false) attackUp = true;
		// Starting an attack lowers a raised shield, but only while the hero can act, and without
		// raising shieldUp.
		if(attackDown == true && shield == true && hero.CanDoStuff())
		{
			shield = false;
			shieldDown = false;
		}
		
		// Update the colors of the boxes.
		var topAlpha = shield == true ? 0.66f : 0.25f;
		var topColor = top.color;
		topColor.a = topAlpha;
		top.color = topColor;
		
		var bottomLeftAlpha = attack == true ? 0.75f : 0.25f;
		var bottomLeftColor = bottomLeft.color;
		bottomLeftColor.a = bottomLeftAlpha;
		bottomLeft.color = bottomLeftColor;
		
		var bottomRightAlpha = jump == true ? 0.75f : 0.25f;
		var bottomRightColor = bottomRight.color;
		bottomRightColor.a = bottomRightAlpha;
		bottomRight.color = bottomRightColor;
		
		// Increase the size of the triangles if it is active.
		if(trianglePanel.activeSelf)
		{
			(triangleUpImage.GetComponent(typeof(RectTransform)) as RectTransform).localScale = !triangleUp ? new Vector3(0.55f, 0.55f, 1) : new Vector3(0.58f, 0.58f, 1);
			(triangleDownImage.GetComponent(typeof(RectTransform)) as RectTransform).localScale = !triangleDown ? new Vector3(0.55f, 0.55f, 1) : new Vector3(0.58f, 0.58f, 1);
		}
		
		// If panel is active, make sure the other pieces are active.
		if(panel.activeSelf)
		{
			// Disable entire panel if character can't do stuff.
			// Or, if the WeaponWheel is active.
			if(!hero.CanDoStuff() || hero.ui.weaponWheel.IsActive())
			{
				// The panel hides when the hero cannot act or the wheel is open. The icon
				// container is hidden only in the first of these cases.
				panel.SetActive(false);
				
				// Hide images that may be active inside the panel.
				if(changeItemIcon.gameObject.activeSelf)
				{
					changeItemIcon.gameObject.SetActive(false);
					inventoryIcon.gameObject.SetActive(false);
				}
				
				// Hide the icon container if the character can't do stuff.
				if(!hero.CanDoStuff() && iconsContainer.activeSelf)
					iconsContainer.SetActive(false);
			}
		}
		// If panel is inactive, show it again when possible.
		else if(!panel.activeSelf)
		{
			// Enable the entire panel if character can do stuff.
			// And, the WeaponWheel is not active.
			if(hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
			{
				panel.SetActive(true);
				
				if(!changeItemIcon.gameObject.activeSelf)
				{
					// The change-item and inventory icons are switched together, keyed on the
					// change-item icon's state.
					changeItemIcon.gameObject.SetActive(true);
					inventoryIcon.gameObject.SetActive(true);
				}
				
				// Show the icon panel again.
				if(!iconsContainer.activeSelf)
					iconsContainer.SetActive(true);
			}
		}
		
		// If the weapon wheel is active, ensure the accompanying icon is.
		if(hero.ui.weaponWheel.IsActive())
		{
			// The wheel glow icon follows the wheel's open state every frame.
			if(!wheelIconGlow.gameObject.activeSelf)
				wheelIconGlow.gameObject.SetActive(true);
		}
		else
		{
			wheelIconGlow.gameObject.SetActive(false);
		}
		
		if(hero.ui.massiveGui.gameObject.activeSelf &&
		   iconsContainer.activeSelf)
		{
			// While the big menu is active the icon container stays hidden, and LateUpdate shows
			// it again only once the menu is gone.
			iconsContainer.SetActive(false);
		}
		
		if(hero.ui.massiveGui.gameObject.activeSelf && !hero.ui.massiveGui.slidingUp && !hero.ui.massiveGui.slidingDown)
		{
			// With no current category or selected item, the button container keeps its current
			// visibility.
			if(hero.ui.massiveGui.currentCategory && hero.ui.massiveGui.currentCategory.selectedItem)
			{
				// The confirm button appears only when the selected item has an action text, and
				// its label prefers the mobile-specific text when that is not empty.
				if(hero.ui.massiveGui.currentCategory.selectedItem.actionText == string.Empty)
				{
					if(massiveGuiConfirmObject.activeSelf)
						massiveGuiConfirmObject.SetActive(false);
				}
				else
				{
					if(hero.ui.massiveGui.currentCategory.selectedItem.mobileActionText != string.Empty) massiveGuiConfirmText.text = hero.ui.massiveGui.currentCategory.selectedItem.mobileActionText;
					else massiveGuiConfirmText.text = hero.ui.massiveGui.currentCategory.selectedItem.actionText;
					if(!massiveGuiConfirmObject.activeSelf)
						massiveGuiConfirmObject.SetActive(true);
				}
				// The cancel label reads "Close & Resume" in the main category, and "Close" in the
				// inventory or for a TogglePunishment item. Any other category shows "Back".
				if(hero.ui.massiveGui.currentCategory == hero.ui.massiveGui.mainCat)
					massiveGuiCancelText.text = "Close & Resume";
				else if(hero.ui.massiveGui.currentCategory == hero.ui.massiveGui.inventoryCat)
					massiveGuiCancelText.text = "Close";
				else if(hero.ui.massiveGui.currentCategory.selectedItem && hero.ui.massiveGui.currentCategory.selectedItem.action == MassiveGuiPanelItemAction.TogglePunishment)
					massiveGuiCancelText.text = "Close";
				else
					massiveGuiCancelText.text = "Back";
				
				if(!massiveGuiButtonsContainer.activeSelf)
					massiveGuiButtonsContainer.SetActive(true);
			}
		}
		else
		{
			// This branch also runs while the menu is sliding, so the menu buttons are hidden
			// during its motion.
			if(!wheelIcon.gameObject.activeSelf)
				wheelIcon.gameObject.SetActive(true);
		
			if(massiveGuiButtonsContainer.activeSelf)
				massiveGuiButtonsContainer.SetActive(false);
		}

	}
	
	/// <summary>
	/// Runs after every Update in the frame, so it sees the final UI state. The left button reads
	/// "Consume" whenever the equipped item has a Consumable component.
	/// </summary>
	public virtual void LateUpdate()
	{
		// Update the text in the lower-left of the control panel.
		if(hero.inventory.equippedItem.gameObject.GetComponent(typeof(Consumable)))
			bottomLeftText.text = "Consume";
		else
			bottomLeftText.text = "Attack";
		
		// The interact image mirrors the interaction text's visibility, and Update's interact hit
		// tests read this state on the next frame.
		if(hero.ui.interactionText.gameObject.activeSelf && !interactImage.gameObject.activeSelf)
			interactImage.gameObject.SetActive(true);
		else if(!hero.ui.interactionText.gameObject.activeSelf && interactImage.gameObject.activeSelf)
			interactImage.gameObject.SetActive(false);
		
		// Keep trianglePanel in line with the MassiveGui menu if it is showing.
		if(trianglePanel.activeSelf &&
		   hero.ui.massiveGui.gameObject.activeSelf &&
		   !hero.ui.massiveGui.slidingUp &&
		   !hero.ui.massiveGui.slidingDown)
		{
			// -2 is a little squish to put it in between the wood and the edge.
			(trianglePanel.GetComponent(typeof(RectTransform)) as RectTransform).anchoredPosition = new Vector2(hero.ui.massiveGui.background.GetScreenRect().xMin-2, (trianglePanel.GetComponent(typeof(RectTransform)) as RectTransform).anchoredPosition.y);
		}
		
		// Taken together with the later block, the net result is that the equipment text ends
		// active exactly when pauseText is active (after the death check below) and no cutscene
		// bars show. Otherwise it ends hidden.
		if(hero.ui.cutsceneBlackBars.activeSelf && pauseText.gameObject.activeSelf)
			hero.ui.heroEquipmentText.gameObject.SetActive(false);
		else if(!hero.ui.cutsceneBlackBars.activeSelf && !pauseText.gameObject.activeSelf)
			hero.ui.heroEquipmentText.gameObject.SetActive(true);
		
		// When the hero is dead, the pause text and wheel icon are hidden, and the block below
		// then hides the equipment text as well.
		if(!hero.isAlive && pauseText.gameObject.activeSelf)
		{
			pauseText.gameObject.SetActive(false);
			wheelIcon.gameObject.SetActive(false);
		}
		
		if(pauseText.gameObject.activeSelf && !hero.ui.cutsceneBlackBars.activeSelf && !hero.ui.heroEquipmentText.gameObject.activeSelf)
			hero.ui.heroEquipmentText.gameObject.SetActive(true);
		else if(!pauseText.gameObject.activeSelf && hero.ui.heroEquipmentText.gameObject.activeSelf)
			hero.ui.heroEquipmentText.gameObject.SetActive(false);
		
		// Shows the icon container again once there is no big menu and no high-score screen, and
		// the hero is alive and able to act.
		if(!hero.ui.massiveGui.gameObject.activeSelf &&
		   hero.isAlive &&
		   !hero.ui.highScoresGUI.gameObject.activeSelf &&
		   hero.CanDoStuff() &&
		   !iconsContainer.activeSelf)
			iconsContainer.SetActive(true);
	}
}
