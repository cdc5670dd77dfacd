/*
 * Runs an in-game menu where one hero's input bindings are listed and rebound, with time frozen
 * while it is open. ShowControls opens it for a given hero, and Update then works in one of two
 * modes each frame. While waitingForInput is set, Update captures a keyboard key or gamepad button
 * for the selected row and writes it into that row's HeroInputOption. Otherwise it moves the
 * selection arrow, starts a rebind or reset on confirm, or closes the menu. Closing saves through
 * HeroInput.SaveInputToFile and restores time. ShowPs3Buttons rewrites the controller rows with
 * button names and icons, and it raises ps3ButtonsHaveBeenShown. Update clears that flag at the
 * start of each frame and checks it at the end to refresh all rows.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using InControl;
using UnityEngine;

[Serializable]
public class EditControls : MonoBehaviour
{
    /// <summary>
    /// Shown only while the hero uses the keyboard. devConsole2 is also compared with each row's
    /// GameObject so that arrow navigation can step past that row while it is inactive.
    /// </summary>
    public GameObject devConsole1;

    public GameObject devConsole2;

    public GUIText title;

    /// <summary>
    /// Rows in on-screen order, with index 0 at the top. UpdateArrowPosition derives the arrow
    /// height from an index into this list and gives the last entry an extra gap.
    /// </summary>
    public List<KeybindOption> keybindOptions = new List<KeybindOption>();

    /// <summary>
    /// Index of the selected row in keybindOptions. ShowControls resets it to 0, and the up and
    /// down handlers wrap it around at the ends.
    /// </summary>
    public int keybindIndex;

    public GUITexture arrow;

    /// <summary>
    /// Set when a rebindable row is confirmed. While it is true, Update only captures or cancels
    /// input and does not navigate, so the usual menu keys are read as candidate bindings.
    /// </summary>
    public bool waitingForInput;

    public AudioSource moveArrowSound;

    public AudioSource preChangeSound;

    public AudioSource cancelSound;

    public AudioSource applySound;

    public AudioSource resetSound;

    public AudioSource switchInputTypeSound;

    public AudioSource errorSound;

    public GUIText visitIxreNex;

    public Hero hero;

    /// <summary>
    /// The only keys a keyboard rebind can capture, scanned in list order. Return and Escape are
    /// not in the list, so confirm and cancel can never be bound as keys here.
    /// </summary>
    public List<KeyCode> bigListOfKeyCodes = new List<KeyCode>();

    public List<string> bigListOfButtonStrings = new List<string>();

    public HeroInputOption currentHeroInputOption;

    /// <summary>
    /// Reset at the start of every Update and raised by ShowPs3Buttons. It makes UpdateAllTexts run
    /// at the end of any frame in which the controller labels were rewritten.
    /// </summary>
    public bool ps3ButtonsHaveBeenShown;
    
    /// <summary>
    /// Fills both lookup lists. Awake runs once per component, so the lists get one copy of each
    /// entry unless Awake is called again by hand.
    /// </summary>
    public virtual void Awake()
    {
        // These labels match the button strings that Update writes after a "P<n> " prefix when it
        // captures a gamepad button.
        bigListOfButtonStrings.Add("Back / Select");
        bigListOfButtonStrings.Add("Start");
        bigListOfButtonStrings.Add("A / Cross");
        bigListOfButtonStrings.Add("B / Circle");
        bigListOfButtonStrings.Add("X / Square");
        bigListOfButtonStrings.Add("Y / Triangle");
        bigListOfButtonStrings.Add("Left Bumper / L1");
        bigListOfButtonStrings.Add("Left Trigger / L2");
        bigListOfButtonStrings.Add("Right Bumper / R1");
        bigListOfButtonStrings.Add("Right Trigger / R2");
        bigListOfButtonStrings.Add("D-Pad Up");
        bigListOfButtonStrings.Add("D-Pad Down");
        bigListOfButtonStrings.Add("D-Pad Left");
        bigListOfButtonStrings.Add("D-Pad Right");
        // The order here decides which key wins when several go down in the same frame, because
        // the capture loop stops at the first match.
        bigListOfKeyCodes.Add(KeyCode.None);
        bigListOfKeyCodes.Add(KeyCode.Backspace);
        bigListOfKeyCodes.Add(KeyCode.Delete);
        bigListOfKeyCodes.Add(KeyCode.Tab);
        bigListOfKeyCodes.Add(KeyCode.Clear);
        bigListOfKeyCodes.Add(KeyCode.Pause);
        bigListOfKeyCodes.Add(KeyCode.Space);
        bigListOfKeyCodes.Add(KeyCode.Keypad0);
        bigListOfKeyCodes.Add(KeyCode.Keypad1);
        bigListOfKeyCodes.Add(KeyCode.Keypad2);
        bigListOfKeyCodes.Add(KeyCode.Keypad3);
        bigListOfKeyCodes.Add(KeyCode.Keypad4);
        bigListOfKeyCodes.Add(KeyCode.Keypad5);
        bigListOfKeyCodes.Add(KeyCode.Keypad6);
        bigListOfKeyCodes.Add(KeyCode.Keypad7);
        bigListOfKeyCodes.Add(KeyCode.Keypad8);
        bigListOfKeyCodes.Add(KeyCode.Keypad9);
        bigListOfKeyCodes.Add(KeyCode.KeypadPeriod);
        bigListOfKeyCodes.Add(KeyCode.KeypadDivide);
        bigListOfKeyCodes.Add(KeyCode.KeypadMultiply);
        bigListOfKeyCodes.Add(KeyCode.KeypadMinus);
        bigListOfKeyCodes.Add(KeyCode.KeypadPlus);
        bigListOfKeyCodes.Add(KeyCode.KeypadEnter);
        bigListOfKeyCodes.Add(KeyCode.KeypadEquals);
        bigListOfKeyCodes.Add(KeyCode.UpArrow);
        bigListOfKeyCodes.Add(KeyCode.DownArrow);
        bigListOfKeyCodes.Add(KeyCode.RightArrow);
        bigListOfKeyCodes.Add(KeyCode.LeftArrow);
        bigListOfKeyCodes.Add(KeyCode.Insert);
        bigListOfKeyCodes.Add(KeyCode.Home);
        bigListOfKeyCodes.Add(KeyCode.End);
        bigListOfKeyCodes.Add(KeyCode.PageUp);
        bigListOfKeyCodes.Add(KeyCode.PageDown);
        bigListOfKeyCodes.Add(KeyCode.F1);
        bigListOfKeyCodes.Add(KeyCode.F2);
        bigListOfKeyCodes.Add(KeyCode.F3);
        bigListOfKeyCodes.Add(KeyCode.F4);
        bigListOfKeyCodes.Add(KeyCode.F5);
        bigListOfKeyCodes.Add(KeyCode.F6);
        bigListOfKeyCodes.Add(KeyCode.F7);
        bigListOfKeyCodes.Add(KeyCode.F8);
        bigListOfKeyCodes.Add(KeyCode.F9);
        bigListOfKeyCodes.Add(KeyCode.F10);
        bigListOfKeyCodes.Add(KeyCode.F11);
        bigListOfKeyCodes.Add(KeyCode.F12);
        bigListOfKeyCodes.Add(KeyCode.F13);
        bigListOfKeyCodes.Add(KeyCode.F14);
        bigListOfKeyCodes.Add(KeyCode.F15);
        bigListOfKeyCodes.Add(KeyCode.Alpha0);
        bigListOfKeyCodes.Add(KeyCode.Alpha1);
        bigListOfKeyCodes.Add(KeyCode.Alpha2);
        bigListOfKeyCodes.Add(KeyCode.Alpha3);
        bigListOfKeyCodes.Add(KeyCode.Alpha4);
        bigListOfKeyCodes.Add(KeyCode.Alpha5);
        bigListOfKeyCodes.Add(KeyCode.Alpha6);
        bigListOfKeyCodes.Add(KeyCode.Alpha7);
        bigListOfKeyCodes.Add(KeyCode.Alpha8);
        bigListOfKeyCodes.Add(KeyCode.Alpha9);
        bigListOfKeyCodes.Add(KeyCode.Exclaim);
        bigListOfKeyCodes.Add(KeyCode.DoubleQuote);
        bigListOfKeyCodes.Add(KeyCode.Hash);
        bigListOfKeyCodes.Add(KeyCode.Dollar);
        bigListOfKeyCodes.Add(KeyCode.Ampersand);
        bigListOfKeyCodes.Add(KeyCode.Quote);
        bigListOfKeyCodes.Add(KeyCode.LeftParen);
        bigListOfKeyCodes.Add(KeyCode.RightParen);
        bigListOfKeyCodes.Add(KeyCode.Asterisk);
        bigListOfKeyCodes.Add(KeyCode.Plus);
        bigListOfKeyCodes.Add(KeyCode.Comma);
        bigListOfKeyCodes.Add(KeyCode.Minus);
        bigListOfKeyCodes.Add(KeyCode.Period);
        bigListOfKeyCodes.Add(KeyCode.Slash);
        bigListOfKeyCodes.Add(KeyCode.Colon);
        bigListOfKeyCodes.Add(KeyCode.Semicolon);
        bigListOfKeyCodes.Add(KeyCode.Less);
        bigListOfKeyCodes.Add(KeyCode.Equals);
        bigListOfKeyCodes.Add(KeyCode.Greater);
        bigListOfKeyCodes.Add(KeyCode.Question);
        bigListOfKeyCodes.Add(KeyCode.At);
        bigListOfKeyCodes.Add(KeyCode.LeftBracket);
        bigListOfKeyCodes.Add(KeyCode.Backslash);
        bigListOfKeyCodes.Add(KeyCode.RightBracket);
        bigListOfKeyCodes.Add(KeyCode.Caret);
        bigListOfKeyCodes.Add(KeyCode.Underscore);
        bigListOfKeyCodes.Add(KeyCode.BackQuote);
        bigListOfKeyCodes.Add(KeyCode.A);
        bigListOfKeyCodes.Add(KeyCode.B);
        bigListOfKeyCodes.Add(KeyCode.C);
        bigListOfKeyCodes.Add(KeyCode.D);
        bigListOfKeyCodes.Add(KeyCode.E);
        bigListOfKeyCodes.Add(KeyCode.F);
        bigListOfKeyCodes.Add(KeyCode.G);
        bigListOfKeyCodes.Add(KeyCode.H);
        bigListOfKeyCodes.Add(KeyCode.I);
        bigListOfKeyCodes.Add(KeyCode.J);
        bigListOfKeyCodes.Add(KeyCode.K);
        bigListOfKeyCodes.Add(KeyCode.L);
        bigListOfKeyCodes.Add(KeyCode.M);
        bigListOfKeyCodes.Add(KeyCode.N);
        bigListOfKeyCodes.Add(KeyCode.O);
        bigListOfKeyCodes.Add(KeyCode.P);
        bigListOfKeyCodes.Add(KeyCode.Q);
        bigListOfKeyCodes.Add(KeyCode.R);
        bigListOfKeyCodes.Add(KeyCode.S);
        bigListOfKeyCodes.Add(KeyCode.T);
        bigListOfKeyCodes.Add(KeyCode.U);
        bigListOfKeyCodes.Add(KeyCode.V);
        bigListOfKeyCodes.Add(KeyCode.W);
        bigListOfKeyCodes.Add(KeyCode.X);
        bigListOfKeyCodes.Add(KeyCode.Y);
        bigListOfKeyCodes.Add(KeyCode.Z);
        bigListOfKeyCodes.Add(KeyCode.Numlock);
        bigListOfKeyCodes.Add(KeyCode.CapsLock);
        bigListOfKeyCodes.Add(KeyCode.ScrollLock);
        bigListOfKeyCodes.Add(KeyCode.RightShift);
        bigListOfKeyCodes.Add(KeyCode.LeftShift);
        bigListOfKeyCodes.Add(KeyCode.RightControl);
        bigListOfKeyCodes.Add(KeyCode.LeftControl);
        bigListOfKeyCodes.Add(KeyCode.RightAlt);
        bigListOfKeyCodes.Add(KeyCode.LeftAlt);
        bigListOfKeyCodes.Add(KeyCode.LeftCommand);
        bigListOfKeyCodes.Add(KeyCode.LeftApple);
        bigListOfKeyCodes.Add(KeyCode.LeftWindows);
        bigListOfKeyCodes.Add(KeyCode.RightCommand);
        bigListOfKeyCodes.Add(KeyCode.RightApple);
        bigListOfKeyCodes.Add(KeyCode.RightWindows);
        bigListOfKeyCodes.Add(KeyCode.AltGr);
        bigListOfKeyCodes.Add(KeyCode.Help);
        bigListOfKeyCodes.Add(KeyCode.Print);
        bigListOfKeyCodes.Add(KeyCode.SysReq);
        bigListOfKeyCodes.Add(KeyCode.Break);
        bigListOfKeyCodes.Add(KeyCode.Menu);
    }
    
    /// <summary>
    /// Returns true unconditionally, so each guarded ShowPs3Buttons call runs. It is virtual, so a
    /// subclass can turn those guarded refreshes off, but the gamepad-capture path in Update calls
    /// ShowPs3Buttons without this check.
    /// </summary>
    public virtual bool WeShouldShowPs3Buttons()
    {
        return true;
    }

    /// <summary>
    /// Opens the menu for newHero. The hero must be set before the GameObject is activated, because
    /// Update reads hero on every frame.
    /// </summary>
    public virtual void ShowControls(Hero newHero)
    {
        hero = newHero;
        // The title changes only in co-op; with one hero it keeps whatever text it already had.
        // playerNames is indexed by number - 1, so player numbers are taken as 1-based: player 2
        // reads playerNames[1].
        if (hero.ui.gameInfo.heroes.Count > 1)
        {
            title.text = RuntimeServices.op_Addition("Edit controls for ", hero.ui.gameInfo.playerNames[hero.player.number - 1]);
        }

        // The two dev-console rows appear only for keyboard players, and the navigation code skips
        // devConsole2 when it is hidden.
        if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
        {
            devConsole1.SetActive(true);
            devConsole2.SetActive(true);
        }
        else
        {
            devConsole1.SetActive(false);
            devConsole2.SetActive(false);
        }

        // Disabling prefabMaster and setting timeScale to 0 freeze gameplay. The close branch in
        // Update undoes both. Update still runs every frame at time scale 0, so menu input keeps
        // working.
        hero.ui.prefabMaster.enabled = false;
        Time.timeScale = 0f;
        // Every time the menu opens, the selection starts on the top row.
        keybindIndex = 0;
        UpdateArrowPosition();
        if (WeShouldShowPs3Buttons())
        {
            ShowPs3Buttons();
        }

        hero.ui.HideCornerGUIs();
        // Activation comes last so Update starts only after every field above has been prepared.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Asks each row to redraw its own label from its current binding.
    /// </summary>
    public virtual void UpdateAllTexts()
    {
        foreach (KeybindOption keybindOption in keybindOptions)
        {
            keybindOption.UpdateText();
        }
    }

    /// <summary>
    /// Per-frame driver. When waitingForInput is set, it captures or cancels a rebind; otherwise it
    /// handles close, down, up and confirm, checked in that order so that only one of them acts per
    /// frame.
    /// </summary>
    public virtual void Update()
    {
        // Cleared here so the final check in this method reacts only to ShowPs3Buttons calls made
        // during this frame.
        ps3ButtonsHaveBeenShown = false;
        MyUI ui;
        ui = hero.ui;
        if (waitingForInput)
        {
            // Keyboard capture runs only on a frame where some key went down. Any other frame, or
            // a player not on the keyboard, falls through to the cancel and gamepad branches
            // below.
            if (Input.anyKeyDown && hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
            {
                // Cancel leaves the binding unchanged. UpdateText restores the label that was
                // replaced by "PRESS ANY KEY".
                if (Input.GetKeyDown(KeyCode.Escape) || HeroInput.GetActionDown(MimAction.Pause, hero))
                {
                    ui.vm.PlaySoundEffect(cancelSound);
                    waitingForInput = false;
                    keybindOptions[keybindIndex].UpdateText();
                    if (WeShouldShowPs3Buttons())
                    {
                        ShowPs3Buttons();
                    }
                }
                else if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
                {
                    bool isGamepad;
                    string keyCodeString;
                    // The first listed key that is down wins. For example, if A and LeftShift go
                    // down in the same frame, A is bound because it comes earlier in
                    // bigListOfKeyCodes.
                    foreach (KeyCode key in bigListOfKeyCodes)
                    {
                        if (Input.GetKeyDown(key))
                        {
                            isGamepad = false;
                            keyCodeString = key.ToString();
                            // Key codes whose names start with "Joystick" are refused with the
                            // error sound. The break then leaves waitingForInput set, so the row
                            // keeps waiting for another key.
                            if (keyCodeString.Length >= 8 && keyCodeString.Substring(0, 8) == "Joystick")
                            {
                                isGamepad = true;
                            }
                            else
                            {
                                // Writes straight into the HeroInputOption the row exposes, so the
                                // change takes effect at once. The file save happens only when the
                                // menu closes.
                                keybindOptions[keybindIndex].GetHeroInputOption().keyboardKeyCode = key;
                            }

                            if (isGamepad)
                            {
                                ui.vm.PlaySoundEffect(errorSound);
                                break;
                            }

                            // Flushes PlayerPrefs, then redraws the row and the controller labels
                            // before leaving capture mode.
                            PlayerPrefs.Save();
                            keybindOptions[keybindIndex].UpdateText();
                            if (WeShouldShowPs3Buttons())
                            {
                                ShowPs3Buttons();
                            }

                            waitingForInput = false;
                            ui.vm.PlaySoundEffect(applySound);
                            break;
                        }
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.Escape) || HeroInput.GetActionDown(MimAction.Pause, hero))
            {
                ui.vm.PlaySoundEffect(cancelSound);
                waitingForInput = false;
                keybindOptions[keybindIndex].UpdateText();
                if (WeShouldShowPs3Buttons())
                {
                    ShowPs3Buttons();
                }
            }
            else if (hero.inputDevice != null)
            {
                string playerPrefix;
                // Built as "P" + number + " ", so player 2 gets "P2 ". A captured right trigger is
                // then stored as "P2 Right Trigger / R2", the same form ShowPs3Buttons later
                // passes to GetButtonMaterialFromButtonName.
                playerPrefix = RuntimeServices.op_Addition(RuntimeServices.op_Addition("P", hero.player.number), " ");
                bool set;
                set = false;
                // The if-else chain takes at most one button per frame, in this order: triggers,
                // D-pad, bumpers, face buttons, then Back and Start. If A and the right bumper are
                // both pressed, "Right Bumper / R1" is stored. Each control is null-checked before
                // WasPressed is read.
                if (!RuntimeServices.EqualityOperator(hero.inputDevice.RightTrigger, null) && hero.inputDevice.RightTrigger.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Right Trigger / R2");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.LeftTrigger, null) && hero.inputDevice.LeftTrigger.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Left Trigger / L2");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.DPadUp, null) && hero.inputDevice.DPadUp.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "D-Pad Up");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.DPadDown, null) && hero.inputDevice.DPadDown.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "D-Pad Down");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.DPadLeft, null) && hero.inputDevice.DPadLeft.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "D-Pad Left");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.DPadRight, null) && hero.inputDevice.DPadRight.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "D-Pad Right");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.LeftBumper, null) && hero.inputDevice.LeftBumper.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Left Bumper / L1");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.RightBumper, null) && hero.inputDevice.RightBumper.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Right Bumper / R1");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.Action1, null) && hero.inputDevice.Action1.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "A / Cross");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.Action2, null) && hero.inputDevice.Action2.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "B / Circle");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.Action3, null) && hero.inputDevice.Action3.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "X / Square");
                    set = true;
                }
                else if (!RuntimeServices.EqualityOperator(hero.inputDevice.Action4, null) && hero.inputDevice.Action4.WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Y / Triangle");
                    set = true;
                }
                else if (hero.inputDevice.HasControl(InputControlType.Back) && hero.inputDevice.GetControl(InputControlType.Back).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.Select) && hero.inputDevice.GetControl(InputControlType.Select).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.Share) && hero.inputDevice.GetControl(InputControlType.Share).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.View) && hero.inputDevice.GetControl(InputControlType.View).WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Back / Select");
                    set = true;
                }
                else if (hero.inputDevice.HasControl(InputControlType.Start) && hero.inputDevice.GetControl(InputControlType.Start).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.Menu) && hero.inputDevice.GetControl(InputControlType.Menu).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.Options) && hero.inputDevice.GetControl(InputControlType.Options).WasPressed ||
                         hero.inputDevice.HasControl(InputControlType.Pause) && hero.inputDevice.GetControl(InputControlType.Pause).WasPressed)
                {
                    keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = RuntimeServices.op_Addition(playerPrefix, "Start");
                    set = true;
                }

                // When nothing matched, waitingForInput stays true and capture tries again next
                // frame.
                if (set)
                {
                    PlayerPrefs.Save();
                    keybindOptions[keybindIndex].UpdateText();
                    // Unlike the other refresh sites, this one does not check
                    // WeShouldShowPs3Buttons.
                    ShowPs3Buttons();
                    waitingForInput = false;
                    ui.vm.PlaySoundEffect(applySound);
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) || HeroInput.GetActionDown(MimAction.Pause, hero) || HeroInput.GetActionDown(MimAction.GoBack, hero))
        {
            HeroInput.SaveInputToFile(hero);
            hero.ui.gameInfo.ResetInputForThisFrame();
            TimeScaleHelper.SetTimeScale(1f);
            hero.ui.prefabMaster.enabled = true;
            hero.ui.vm.PlaySoundEffect(hero.ui.editControlsCloseSound);
            hero.ui.ShowCornerGUIs();
            gameObject.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || HeroInput.GetActionDown(MimAction.MoveDown, hero) || hero.inputAxisHelper.thumbstickDown_getKeyDown || hero.inputAxisHelper.dpadDown_getKeyDown)
        {
            if (keybindIndex < keybindOptions.Count - 1)
            {
                keybindIndex++;
                // One extra step skips the dev-console row while it is hidden. The check runs only
                // after stepping, not after wrapping.
                if (keybindOptions[keybindIndex].gameObject == devConsole2 && !devConsole2.activeSelf)
                {
                    keybindIndex++;
                }
            }
            else
            {
                keybindIndex = 0;
            }
            hero.ui.vm.PlaySoundEffect(moveArrowSound);
            UpdateArrowPosition();
        }
        else if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || HeroInput.GetActionDown(MimAction.MoveUp, hero) || hero.inputAxisHelper.thumbstickUp_getKeyDown || hero.inputAxisHelper.dpadUp_getKeyDown)
        {
            // Mirrors the down handler. At index 0 the selection wraps to the last row, and a
            // hidden devConsole2 row is skipped one step further up.
            if (keybindIndex > 0)
            {
                keybindIndex--;
                if (keybindOptions[keybindIndex].gameObject == devConsole2 && !devConsole2.activeSelf)
                {
                    keybindIndex--;
                }
            }
            else
            {
                keybindIndex = keybindOptions.Count - 1;
            }
            hero.ui.vm.PlaySoundEffect(moveArrowSound);
            UpdateArrowPosition();
        }
        else if (Input.GetKeyDown(KeyCode.Return) || HeroInput.GetActionDown(MimAction.Confirm, hero) || HeroInput.GetActionDown(MimAction.Interact, hero))
        {
            if (keybindOptions[keybindIndex].keyBind == KeyBind.ResetToDefaults)
            {
                // Init with true rebuilds the hero's bindings. BroadcastMessage then calls
                // UpdateText, with argument 0, on this GameObject and its children so every row
                // shows the reset values.
                hero.input.Init(hero, true);
                BroadcastMessage("UpdateText", 0);
                ui.vm.PlaySoundEffect(resetSound);
                if (WeShouldShowPs3Buttons())
                {
                    ShowPs3Buttons();
                }
            }
            else if (keybindOptions[keybindIndex].keyBind != KeyBind.SwitchInputType && keybindOptions[keybindIndex].keyBind != KeyBind.SwitchInputDriver)
            {
                ui.vm.PlaySoundEffect(preChangeSound);
                if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
                {
                    // The placeholder replaces the row label until a capture or cancel calls
                    // UpdateText.
                    keybindOptions[keybindIndex].GetComponent<GUIText>().text = "PRESS ANY KEY";
                }
                else
                {
                    keybindOptions[keybindIndex].GetComponent<GUIText>().text = "PRESS ANY BUTTON";
                    // Clearing the icon material blanks the old button picture while the row waits
                    // for a new button.
                    keybindOptions[keybindIndex].buttonIcon.material = null;
                }

                waitingForInput = true;
            }
        }
        
        // Redraws every row after any ShowPs3Buttons call made during this frame.
        if (ps3ButtonsHaveBeenShown)
        {
            UpdateAllTexts();
        }
    }

    /// <summary>
    /// Places the arrow at y = -76 - 26 * index, with 14 more pixels down on the last row. Index 0
    /// gives -76 and index 3 gives -154. With 8 rows, index 7 gives -76 - 182 - 14 = -272. Only the
    /// y value of pixelInset changes.
    /// </summary>
    public virtual void UpdateArrowPosition()
    {
        float yVal;
        yVal = -76 + (keybindIndex * -26);
        if (keybindIndex >= keybindOptions.Count - 1)
        {
            yVal += -14;
        }

        arrow.pixelInset = new Rect(arrow.pixelInset.x, yVal, arrow.pixelInset.width, arrow.pixelInset.height);
    }

    /// <summary>
    /// For each row tied to a controller binding, sets its label to the bound button's display name
    /// and its icon to the matching material.
    /// </summary>
    public virtual void ShowPs3Buttons()
    {
        GUIText guiText;
        guiText = null;
        string prefix;
        // Non-keyboard players get seven spaces in front of each label; keyboard players get none.
        prefix = hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard ? "       " : string.Empty;
        string controllerPrefix;
        // Same "P<n> " form as the prefix used at capture, so names passed to
        // GetButtonMaterialFromButtonName look like "P1 A / Cross".
        controllerPrefix = RuntimeServices.op_Addition(RuntimeServices.op_Addition("P", hero.player.number), " ");
        foreach (KeybindOption keybindOption in keybindOptions)
        {
            guiText = (GUIText) keybindOption.GetComponent(typeof(GUIText));

            // Icons that were hidden are switched back on before their material is set below.
            if (keybindOption.buttonIcon && !keybindOption.buttonIcon.gameObject.activeSelf)
            {
                keybindOption.buttonIcon.gameObject.SetActive(true);
            }
            
            string buttonName;
            buttonName = null;
            bool success;
            success = true;
            KeyBind kb;
            // Rows are matched on player1ControllerKeyBind whatever this hero's number is. The
            // name is always read from this hero's own input, so the Player1 values serve every
            // player.
            kb = keybindOption.player1ControllerKeyBind;
            if (kb == KeyBind.Player1_Controller_MoveLeft)
            {
                buttonName = hero.input.moveLeft.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_MoveRight)
            {
                buttonName = hero.input.moveRight.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_Jump)
            {
                buttonName = hero.input.jump.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_Interact)
            {
                buttonName = hero.input.interact.GetDisplayName(hero);
                // The Interact row also updates the icon on the hero's interaction prompt, so the
                // in-world hint matches the new binding.
                hero.interactionText.controllerButton.material = HeroInput.GetButtonMaterialFromButtonName(RuntimeServices.op_Addition(controllerPrefix, buttonName), hero);
            }
            else if (kb == KeyBind.Player1_Controller_Attack)
            {
                buttonName = hero.input.attack.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_Block)
            {
                buttonName = hero.input.block.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_SwitchWeaponUp)
            {
                buttonName = hero.input.prevItem.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_SwitchWeaponDown)
            {
                buttonName = hero.input.nextItem.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_SwitchInventoryType)
            {
            }
            else if (kb == KeyBind.Player1_Controller_ShowCombatLog)
            {
                buttonName = hero.input.combatLog.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_ShowInventory)
            {
                buttonName = hero.input.showInventory.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_ShowWeaponWheel)
            {
                buttonName = hero.input.showWeaponWheel.GetDisplayName(hero);
            }
            else if (kb == KeyBind.Player1_Controller_DevConsole)
            {
                buttonName = hero.input.devConsole.GetDisplayName(hero);
            }
            else
            {
                // Rows without a controller binding, such as reset or switch rows, keep their text
                // and do not raise the flag.
                success = false;
            }

            if (success)
            {
                guiText.text = RuntimeServices.op_Addition(prefix, buttonName);
                if (keybindOption.buttonIcon)
                {
                    keybindOption.buttonIcon.material = HeroInput.GetButtonMaterialFromButtonName(RuntimeServices.op_Addition(controllerPrefix, buttonName), hero);
                }
                
                // Tells Update to run UpdateAllTexts at the end of the current frame.
                ps3ButtonsHaveBeenShown = true;
            }
        }
    }
}
