/*
 * Shows the binding for one player action on a controls screen, as a GUIText on the same object.
 * The action is taken from mimAction and looked up among the matching input options of the hero
 * held by editControls; that option's display name becomes the label, and keyboard players also
 * see the mouse alternative for some actions. The label is rebuilt on every OnEnable, so reopening
 * the screen picks up changed bindings.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class KeybindOption : MonoBehaviour
{
    public KeyBind keyBind;
    public MimAction mimAction;
    public KeyBind player1ControllerKeyBind;
    public GUIText buttonIcon;
    public EditControls editControls;
    
    public KeybindOption()
    {
    }
    
    public virtual void OnEnable()
    {
        // Runs each time the object is enabled, not just once, so the label follows bindings
        // changed since it was last shown.
        UpdateText();
    }
    
    /// <summary>
    /// Maps mimAction to the matching option on hero.input and asks that option for its display
    /// name; ShieldBlock maps to input.block. An action outside the twelve listed leaves
    /// displayName null, and the label then shows no text.
    /// </summary>
    public virtual string GetDisplayName(Hero hero)
    {
        string displayName;
        displayName = null;
        MimAction mimAction = this.mimAction;
        displayName = (mimAction == MimAction.MoveLeft) ? hero.input.moveLeft.GetDisplayName(hero) : ((mimAction != MimAction.MoveRight) ? ((mimAction != MimAction.Interact) ? ((mimAction != MimAction.Jump) ? ((mimAction != MimAction.Attack) ? ((mimAction != MimAction.ShieldBlock) ? ((mimAction != MimAction.PrevItem) ? ((mimAction != MimAction.NextItem) ? ((mimAction != MimAction.ShowInventory) ? ((mimAction != MimAction.CombatLog) ? ((mimAction != MimAction.ShowWeaponWheel) ? ((mimAction != MimAction.DevConsole) ? displayName : hero.input.devConsole.GetDisplayName(hero)) : hero.input.showWeaponWheel.GetDisplayName(hero)) : hero.input.combatLog.GetDisplayName(hero)) : hero.input.showInventory.GetDisplayName(hero)) : hero.input.nextItem.GetDisplayName(hero)) : hero.input.prevItem.GetDisplayName(hero)) : hero.input.block.GetDisplayName(hero)) : hero.input.attack.GetDisplayName(hero)) : hero.input.jump.GetDisplayName(hero)) : hero.input.interact.GetDisplayName(hero)) : hero.input.moveRight.GetDisplayName(hero));
        return displayName;
    }
    
    /// <summary>
    /// Same mapping as GetDisplayName, but returns the option object itself and always reads it
    /// from editControls.hero, so editControls must be assigned first; unmatched actions return
    /// null.
    /// </summary>
    public virtual HeroInputOption GetHeroInputOption()
    {
        HeroInputOption option;
        option = null;
        MimAction mimAction = this.mimAction;
        option = (mimAction == MimAction.MoveLeft) ? this.editControls.hero.input.moveLeft : ((mimAction != MimAction.MoveRight) ? ((mimAction != MimAction.Interact) ? ((mimAction != MimAction.Jump) ? ((mimAction != MimAction.Attack) ? ((mimAction != MimAction.ShieldBlock) ? ((mimAction != MimAction.PrevItem) ? ((mimAction != MimAction.NextItem) ? ((mimAction != MimAction.ShowInventory) ? ((mimAction != MimAction.CombatLog) ? ((mimAction != MimAction.ShowWeaponWheel) ? ((mimAction != MimAction.DevConsole) ? option : this.editControls.hero.input.devConsole) : this.editControls.hero.input.showWeaponWheel) : this.editControls.hero.input.combatLog) : this.editControls.hero.input.showInventory) : this.editControls.hero.input.nextItem) : this.editControls.hero.input.prevItem) : this.editControls.hero.input.block) : this.editControls.hero.input.attack) : this.editControls.hero.input.jump) : this.editControls.hero.input.interact) : this.editControls.hero.input.moveRight);
        return option;
    }
    
    public virtual void UpdateText()
    {
        // The reset entry has no action behind it, so it gets a fixed label and skips the hero
        // lookup.
        if (this.keyBind == KeyBind.ResetToDefaults) 
        {
            this.GetComponent<GUIText>().text = "Reset to defaults";
        }
        else
        {
            // Only keyboard players get their label rewritten here; for any other input type the
            // text is left as it already is.
            if (this.editControls.hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard) 
            {
                // The material is handed to the font manager only when one is set, and the key
                // icon is hidden because keyboard bindings are shown as text.
                if (this.GetComponent<GUIText>().material) this.editControls.hero.ui.fontManager.AssignMaterialToGuiText(null, this.GetComponent<GUIText>(), null);
                if (this.buttonIcon) this.buttonIcon.gameObject.SetActive(false);
                this.GetComponent<GUIText>().text = this.GetDisplayName(this.editControls.hero);
                MimAction mimAction = this.mimAction;
                // Adds the mouse alternative for five actions; for example an Attack bound to a
                // key shown as "J" reads "J / Left-click". Other actions keep just the key name.
                if (mimAction == MimAction.Attack) this.GetComponent<GUIText>().text = RuntimeServices.op_Addition(this.GetComponent<GUIText>().text, " / Left-click"); else if (mimAction == MimAction.ShieldBlock) this.GetComponent<GUIText>().text = RuntimeServices.op_Addition(this.GetComponent<GUIText>().text, " / Right-click"); else if (mimAction == MimAction.PrevItem) this.GetComponent<GUIText>().text = RuntimeServices.op_Addition(this.GetComponent<GUIText>().text, " / Mousewheel Up"); else if (mimAction == MimAction.NextItem) this.GetComponent<GUIText>().text = RuntimeServices.op_Addition(this.GetComponent<GUIText>().text, " / Mousewheel Down"); else if (mimAction == MimAction.ShowWeaponWheel) this.GetComponent<GUIText>().text = RuntimeServices.op_Addition(this.GetComponent<GUIText>().text, " / Mousewheel Button");
            }
        }
    }

    public virtual void Main()
    {
    }
}
