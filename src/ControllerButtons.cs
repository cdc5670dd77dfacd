/*
 * Animates a group of button sprites out of a controller object when the hero comes within one
 * unit of it, and back into it when the hero moves away. Init records each button's resting
 * position and scale, collapses every button onto the controller at zero scale, stores the hero
 * and enables the component. Update reads the hero and the recorded lists, so it depends on Init
 * having run. Each time the distance crosses the one-unit line, Update starts a new
 * SmoothStepHelper timer, and every frame it lerps all buttons between the controller and their
 * recorded poses.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ControllerButtons : MonoBehaviour
{
	public List<SpriteRenderer> buttons;
	/// <summary>
	/// Filled by Init in the same index order as buttons, so originalScales[i] and
	/// originalPositions[i] belong to buttons[i].
	/// </summary>
	public List<Vector3> originalScales;
	public List<Vector3> originalPositions;
	public GameObject controller;

	public SmoothStepHelper ssh;
	public bool enlarging;
	public bool shrinking;

	public Hero hero;

	public ControllerButtons ()
	{
		buttons = new List<SpriteRenderer> ();
		originalScales = new List<Vector3> ();
		originalPositions = new List<Vector3> ();
	}

	public virtual void Init (Hero newHero)
	{
		for (var i = 0; i < buttons.Count; i++) {
			var button = buttons [i];
			originalPositions.Add (button.transform.position);
			originalScales.Add (button.transform.localScale);
			button.transform.position = controller.transform.position;
			button.transform.localScale = Vector3.zero;
		}

		hero = newHero;
		((ControllerButtons)GetComponent (typeof(ControllerButtons))).enabled = true;
	}

	public virtual void Update ()
	{
		float distance = Vector3.Distance (controller.transform.position, hero.transform.position);
		// Within 1 world unit of the controller the buttons open; anything farther closes them.
		var enlarge = distance <= 1;

		var onCamera = distance <= 9 && hero.IsInViewFromPosition (transform.position);

		// Off camera the timer lasts 0.01 s, so the change is close to instant; on camera it eases
		// over 0.35 s.
		var duration = !onCamera ? 1.0f / 100.0f : 0.35f;

		// The flags make a new timer start only on the frame the hero crosses the threshold, not
		// on every frame spent near the controller.
		if (!enlarging && enlarge != false) {
			ssh = SmoothStepHelper.CreateWithDuration (duration);
			enlarging = true;
			shrinking = false;

			if (onCamera) {
				GetComponent<AudioSource> ().pitch = 1;
				hero.ui.vm.PlaySoundEffect (GetComponent<AudioSource> ());
			}
		} else if (!enlarge && !shrinking) {
			ssh = SmoothStepHelper.CreateWithDuration (duration);
			enlarging = false;
			shrinking = true;

			if (onCamera) {
				GetComponent<AudioSource> ().pitch = 0.9f;
				hero.ui.vm.PlaySoundEffect (GetComponent<AudioSource> ());
			}
		}

		if (shrinking || enlarging) {

			SpriteRenderer button = null;
			// The eased fraction is shared by all buttons. Vector3.Lerp clamps it to 0..1, so once
			// the timer ends the buttons stay at the end pose.
			var x = Mathf.SmoothStep (0, 1, ssh.GetPercentage ());
			for (var i = 0; i < buttons.Count; i++) {
				button = buttons [i];

				if (enlarging) {
					button.transform.localScale = Vector3.Lerp (Vector3.zero, originalScales [i], x);
					button.transform.position = Vector3.Lerp (controller.transform.position, originalPositions [i], x);
				} else if (shrinking) {
					// Shrinking always starts from the full resting pose, whatever scale an
					// interrupted enlarge had reached.
					button.transform.localScale = Vector3.Lerp (originalScales [i], Vector3.zero, x);
					button.transform.position = Vector3.Lerp (originalPositions [i], controller.transform.position, x);
				}
			} 

		}


	}

}
