/*
 * Turns touches in the lower-left part of the screen into left and right movement flags each frame
 * and shows or hides an on-screen triangle indicator. Update first fits a 2D box collider to that
 * region in world space, then tests each touch against it. In inputMode 1 the direction comes from
 * how far the finger drags from a stored anchor point; in inputMode 2 it comes from which side of
 * the quarter-width line the finger is on. movingRight and movingLeft are cleared at the start of
 * each frame and rebuilt from the touches, and the indicator's visibility also depends on the
 * hero's state and on open UI panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MobileMovementArea : MonoBehaviour
{
	public Hero hero;
	public BoxCollider2D box;
	public Vector2 previousTouchPosition;
	public bool movingRight = false;
	public bool movingLeft = false;
	/// <summary>
	/// A fraction of Screen.width: starting a move needs half of it and reversing needs all of it,
	/// so with width 1000 and 0.1 that is 50 px and 100 px.
	/// </summary>
	public float thumbRollThreshold;
	public bool hasBeenTouched = false;
	public RectTransform movementTriangles;
	public int inputMode;

	public virtual void  Start (){
		hasBeenTouched = false;
		float screenWidth = Screen.width;
		// Places the indicator at a quarter of the screen width, e.g. 270 for a width of 1080.
		float xPos = screenWidth * 0.25f;
		movementTriangles.anchoredPosition = new Vector2(xPos,movementTriangles.anchoredPosition.y);

	}

	public virtual void  Update (){
		// The last frame's flags are kept so that a touch that moves less than the threshold, or
		// holds still, keeps its direction.
		bool wasTouchingRight = movingRight;
		bool wasTouchingLeft = movingLeft;
		movingRight = false;
		movingLeft = false;

		// The collider spans from the bottom-left corner to half the width and three quarters of
		// the height; it is refit every frame so it follows camera moves.
		Vector3 c1 = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 c2 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.50f,Screen.height * 0.75f,0));
		transform.position = (c1 + c2)/2f;
		box.size = new Vector2(c2.x - c1.x, box.size.y);
		box.size = new Vector2(box.size.x, c2.y - c1.y);

		bool moveable = false;
		if (Input.touchCount > 0){
			foreach (Touch touch in Input.touches){
				Vector2 pos = touch.position;
				// A negative x is mirrored: with x = -50 and width 1000 it becomes |50 - 1000| =
				// 950.
				if (pos.x < 0){
					pos.x = pos.x * -1;
					pos.x = Mathf.Abs(pos.x - Screen.width);
				}
				if (box.OverlapPoint(Camera.main.ScreenToWorldPoint(pos))){
					switch (inputMode){

						case 1:
						hasBeenTouched = true;
						// To decide how far the finger has to travel before it triggers
						// a move.
						if (touch.phase == TouchPhase.Began){
							// Began only sets the anchor; no direction is chosen until the finger
							// has travelled.
							previousTouchPosition = pos;
							moveable = true;					
						}
						else if (touch.phase == TouchPhase.Moved){
							moveable = true;
							if (!wasTouchingRight && !wasTouchingLeft){
								if (pos.x > previousTouchPosition.x && pos.x - previousTouchPosition.x >= Screen.width * thumbRollThreshold * .5f){
									movingRight = true;
									previousTouchPosition = pos;
								} else if (pos.x < previousTouchPosition.x && previousTouchPosition.x - pos.x >= Screen.width * thumbRollThreshold * .5f){
									movingLeft = true;
									previousTouchPosition = pos;
								} else {
									movingRight = wasTouchingRight;
									movingLeft = wasTouchingLeft;
								}
							}
							// if movingRight........
							else if (wasTouchingRight){
								if (pos.x >= previousTouchPosition.x){
									movingRight = true;
									previousTouchPosition = pos;
								}
								else if (pos.x < previousTouchPosition.x && previousTouchPosition.x - pos.x >= Screen.width * thumbRollThreshold){
									movingLeft = true;
									previousTouchPosition = pos;
								}
								else {
									movingRight = wasTouchingRight;
									movingLeft = wasTouchingLeft;
								}
							}
							// if movingLeft.....
							else if (wasTouchingLeft){
								if (pos.x > previousTouchPosition.x && pos.x - previousTouchPosition.x >= Screen.width * thumbRollThreshold){
									movingRight = true;
									previousTouchPosition = pos;
								}
								else if (pos.x <= previousTouchPosition.x){
									movingLeft = true;
									previousTouchPosition = pos;
								}
								else {
									movingRight = wasTouchingRight;
									movingLeft = wasTouchingLeft;
								}
							}
						}
						else if (touch.phase == TouchPhase.Stationary){
							moveable = true;
							movingRight = wasTouchingRight;
							movingLeft = wasTouchingLeft;
						}

						// On Began the indicator jumps to the touch; afterwards only its x follows
						// the anchor.
						if (touch.phase == TouchPhase.Began)
							movementTriangles.anchoredPosition = previousTouchPosition;
						else
							movementTriangles.anchoredPosition = new Vector2(previousTouchPosition.x,movementTriangles.anchoredPosition.y);
						break;

						case 2:
						hasBeenTouched = true;
						if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
							// With width 1000, a touch at x 300 moves right and one at x 200 moves
							// left.
							if (pos.x >= Screen.width * 0.25f)
								movingRight = true;
							else if (pos.x < Screen.width * 0.25f)
								movingLeft = true;
						}
						break;
					}
				}
			}
		}

		if (hasBeenTouched){
			switch (inputMode){
				
			case 1:
				// In mode 1 the indicator appears only while fewer than 3 rooms exist and a touch
				// in the area is active.
				if (hero.levelCreator.roomsCreated.Count < 3 && moveable == true && hero.CanDoStuff() && !movementTriangles.gameObject.activeSelf && !hero.ui.weaponWheel.IsActive() && !hero.ui.massiveGui.gameObject.activeSelf)
					movementTriangles.gameObject.SetActive(true);
				else if (movementTriangles.gameObject.activeSelf){
					if (!hero.CanDoStuff() || moveable == false || hero.ui.weaponWheel.IsActive() || hero.ui.massiveGui.gameObject.activeSelf)
						movementTriangles.gameObject.SetActive(false);
				}
				break;

			case 2:
				if (hero.CanDoStuff() && !movementTriangles.gameObject.activeSelf && !hero.ui.weaponWheel.IsActive() && !hero.ui.massiveGui.gameObject.activeSelf)
					movementTriangles.gameObject.SetActive(true);
				else if (movementTriangles.gameObject.activeSelf){
					if (!hero.CanDoStuff() || hero.ui.weaponWheel.IsActive() || hero.ui.massiveGui.gameObject.activeSelf)
						movementTriangles.gameObject.SetActive(false);
				}
				break;
			}
		}
		else
			if (hero.ui.massiveGui.gameObject.activeSelf || hero.ui.weaponWheel.IsActive())
				hasBeenTouched = true;
	}

	public virtual void  Main (){}
}
