/*
 * Runs a button-mapping session at a station next to a wizard character. Start fills the buttons
 * list in a fixed order and disables the component. Begin resets the recorded codes, hands this
 * component to the wizard, turns the hero toward him, starts his conversation and takes the camera
 * container over to zoom toward roomCenterPoint. Update then records one joystick button per
 * listed button while the wizard's line is fully shown. The SaveControllerButtons ending later
 * calls Finish, which reopens the station and returns the camera.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ControllerSetup : MonoBehaviour
{
	public ControllerSetupButton up;
	public ControllerSetupButton down;
	public ControllerSetupButton left;
	public ControllerSetupButton right;
	public ControllerSetupButton select;
	public ControllerSetupButton start;
	public ControllerSetupButton triangle;
	public ControllerSetupButton circle;
	public ControllerSetupButton cross;
	public ControllerSetupButton square;
	public ControllerSetupButton l1;
	public ControllerSetupButton l2;
	public ControllerSetupButton l3;
	public ControllerSetupButton r1;
	public ControllerSetupButton r2;
	public ControllerSetupButton r3;
	/// <summary>
	/// The order Start adds these in is the order they are asked for, and index i here matches
	/// keyCodes[i].
	/// </summary>
	public List<ControllerSetupButton> buttons;

	/// <summary>
	/// Grows by one code per recorded press, so its length equals currentIndex during a session.
	/// </summary>
	public List<KeyCode> keyCodes;
	public List<string> axisNames;
	public int currentIndex;
	public LilWizard lilWizard;

	public bool zoomingCamera;
	public bool zoomingIn;
	public SmoothStepHelper zoomSsh;
	/// <summary>
	/// Start point of the zoom lerp, captured in Begin before the camera moves.
	/// </summary>
	public Vector3 cameraContainerOrigPosition;

	public Hero hero;

	public GameObject roomCenterPoint;

	public bool isXboxGamepad;

	public ControllerSetup ()
	{
		buttons = new List<ControllerSetupButton> ();

		keyCodes = new List<KeyCode> ();
		axisNames = new List<string> ();
	}

	public virtual void Start ()
	{
		buttons.Add (up);
		buttons.Add (down);
		buttons.Add (left);
		buttons.Add (right);
		buttons.Add (select);
		buttons.Add (start);
		buttons.Add (triangle);
		buttons.Add (circle);
		buttons.Add (cross);
		buttons.Add (square);
		buttons.Add (l1);
		buttons.Add (l2);
		buttons.Add (l3);
		buttons.Add (r1);
		buttons.Add (r2);
		buttons.Add (r3);

		((ControllerSetup)GetComponent (typeof(ControllerSetup))).enabled = false;
	}

	public virtual void Begin (Hero newHero)
	{
		keyCodes.Clear ();
		axisNames.Clear ();

		((BoxCollider2D)GetComponent (typeof(BoxCollider2D))).enabled = false;
		currentIndex = 0;

		// cs is this same component, handed to the wizard and later switched on.
		var cs = (ControllerSetup)GetComponent (typeof(ControllerSetup));
		lilWizard.PrepForControllerSetup (cs);

		hero = newHero;
		((ObjectIsFlipping)hero.GetComponent (typeof(ObjectIsFlipping))).FlipTowardsX (lilWizard.transform.position.x);
		hero.currentConversation = cs.lilWizard.conversation;
		hero.currentConversation.enabled = true;

		zoomingCamera = true;
		zoomingIn = true;
		zoomSsh = SmoothStepHelper.CreateWithDuration (1.15f);

		// Disabling the camera container's own behaviour lets Update move its transform directly
		// during the zoom in.
		hero.ui.cameraContainer.enabled = false;
		cameraContainerOrigPosition = hero.ui.cameraContainer.transform.position;

		cs.enabled = true;
	}

	public virtual void ZoomOut ()
	{
		zoomingCamera = true;
		zoomingIn = false;
		zoomSsh = SmoothStepHelper.CreateWithDuration (1.15f);
		// Nothing here moves the camera back. Update sees zoomingIn false on its next frame and
		// disables this component, and the re-enabled camera container takes over.
		hero.ui.cameraContainer.enabled = true;
	}

	public virtual void Finish ()
	{
		((BoxCollider2D)GetComponent (typeof(BoxCollider2D))).enabled = true;
		ZoomOut ();
	}

	// The camera moves onto the station; each pad button pressed is kept for the button the wizard names
	// and moves him on to the next; after the last his conversation ends (SaveControllerButtons).
	public virtual void Update ()
	{
		if (zoomingCamera && zoomingIn)
			hero.ui.cameraContainer.transform.position = Vector3.Lerp (cameraContainerOrigPosition, roomCenterPoint.transform.position, Mathf.SmoothStep (0, 1, zoomSsh.GetPercentage ()));
		// After the timer ends, the camera stays at the last lerped position.
		if (zoomingCamera && zoomSsh.IsDone ())
			zoomingCamera = false;
		// After ZoomOut or Finish this shuts the component off, so no further presses are read.
		if (!zoomingIn) {
			enabled = false;
			return;
		}
		SpeechBubble bubble = lilWizard.conversation.currentSpeechBubble;
		// Presses count only while the wizard's bubble shows its whole text. This stops a press
		// made while he is still typing from being taken as an answer.
		if (currentIndex >= buttons.Count || !bubble || bubble.text.text != bubble.words)
			return;
		// Scans JoystickButton0 through JoystickButton19 in order, and the break makes only the
		// lowest button pressed this frame count.
		for (KeyCode k = KeyCode.JoystickButton0; k <= KeyCode.JoystickButton19; k++)
			if (Input.GetKeyDown (k)) {
				buttons [currentIndex].keyCode = k;
				keyCodes.Add (k);
				currentIndex++;
				// While controllerSetup is set, Conversation.LateUpdate ignores input, so these
				// presses do not also advance the talk. Clearing it after the last button lets the
				// player close the conversation normally.
				if (currentIndex == buttons.Count)
					lilWizard.conversation.controllerSetup = null;
				lilWizard.conversation.Advance ();
				break;
			}
	}

}
