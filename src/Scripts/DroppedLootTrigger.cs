/*
 * Shows a fixed tooltip when a collider tagged Hero enters this 2D trigger, and logs whenever any
 * collider leaves.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class DroppedLootTrigger : MonoBehaviour
{
    public virtual void Main()
    {
    }

    public DroppedLootTrigger()
    {
    }
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Hero")
        {
            Debug.Log("Hero is near loot");
            // Passes this loot's own GameObject along with the fixed title and body text.
            Tooltip.UpdateTooltipText("Hello!", "Best weapon ever¸+99 awesomeness", this.gameObject);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        // Runs before the tag check, so every exiting collider is logged, not only the Hero.
        Debug.Log("Hero has moved away");
        if (coll.gameObject.tag == "Hero")
        {

        }
    }
}
