/*
 * Starts a cutscene the first time a hero walks into this object's trigger, passing that hero to
 * the cutscene controller, and then turns off its own circle collider so the trigger fires only
 * once.
 */
using System;
using UnityEngine;

[Serializable]
public class KidnappingTrigger : MonoBehaviour
{
    public CutsceneController cutsceneController;
    
    public KidnappingTrigger()
    {
    }
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // The isRunning check keeps a second hero entering during the scene from restarting it.
        if (coll.gameObject.tag == "Hero" && !this.cutsceneController.isRunning) 
        {
            this.cutsceneController.StartScene((Hero)coll.gameObject.GetComponent(typeof(Hero)));
            ((CircleCollider2D)this.GetComponent(typeof(CircleCollider2D))).enabled = false;
        }
    }

    public virtual void Main()
    {
    }
}
