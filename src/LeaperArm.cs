/*
 * Swings one of the Leaper's arms back and forth between two local rotations, easing each swing
 * with SmoothStep and swapping the two ends when a swing finishes. Idle and angry angle pairs are
 * set up once in Start, and the arm object named "LeftArm" gets them reversed so the two arms
 * swing as mirror images. Angry swings use fastDuration scaled by the Leaper's attackSpeed, and
 * the arm turns angry on its own once the monster is hurt.
 */
using System;
using UnityEngine;

[Serializable]
public class LeaperArm : MonoBehaviour
{
    public SmoothStepHelper ssh;
    public float duration;
    public float fastDuration;
    public Quaternion qA;
    public Quaternion qB;
    public Leaper leaper;
    public Quaternion qAIdle;
    public Quaternion qBIdle;
    public Quaternion qAAngry;
    public Quaternion qBAngry;
    public bool isAngry;
    
    public LeaperArm()
    {
    }
    
    /// <summary>
    /// Each target angle is made by writing z into localEulerAngles and reading back localRotation;
    /// the last write, -35, is overwritten by Update's first Lerp.
    /// </summary>
    public virtual void Start()
    {
        Quaternion quaternion;
        Vector3 angles = this.transform.localEulerAngles;
        angles.z = 145;
        this.transform.localEulerAngles = angles;
        this.qAAngry = this.transform.localRotation;
        angles = this.transform.localEulerAngles;
        angles.z = 60;
        this.transform.localEulerAngles = angles;
        this.qBAngry = this.transform.localRotation;
        angles = this.transform.localEulerAngles;
        angles.z = 35;
        this.transform.localEulerAngles = angles;
        this.qAIdle = this.transform.localRotation;
        angles = this.transform.localEulerAngles;
        angles.z = -35;
        this.transform.localEulerAngles = angles;
        this.qBIdle = this.transform.localRotation;
        this.qA = this.qAIdle;
        this.qB = this.qBIdle;
        // For the left arm the idle and angry pairs are reversed and SwitchQuaternions reverses
        // the current pair too, so with qA idle at 35 and qB at -35 its first swing runs from -35
        // to 35, opposite to the right arm.
        if (this.gameObject.name == "LeftArm") 
        {
            quaternion = this.qAAngry;
            this.qAAngry = this.qBAngry;
            this.qBAngry = quaternion;
            quaternion = this.qAIdle;
            this.qAIdle = this.qBIdle;
            this.qBIdle = quaternion;
            this.SwitchQuaternions();
        }
        else this.ssh = SmoothStepHelper.CreateWithDuration(this.duration);
    }
    
    public virtual void InitIdle()
    {
        this.isAngry = false;
        this.qA = this.qAIdle;
        this.qB = this.qBIdle;
    }
    
    public virtual void SwitchQuaternions()
    {
        // The timer restarts on every swap; angry swings take fastDuration * attackSpeed, so 0.2 s
        // at attackSpeed 0.5 becomes 0.1 s.
        this.ssh = SmoothStepHelper.CreateWithDuration((!this.isAngry) ? this.duration : this.fastDuration * this.leaper.attackSpeed);
        Quaternion qA;
        qA = default(Quaternion);
        Quaternion qB;
        qB = default(Quaternion);
        qA = this.qB;
        qB = this.qA;
        this.qA = qA;
        this.qB = qB;
    }
    
    /// <summary>
    /// The new pair is used at once on the current timer, so the arm can snap to a new angle
    /// mid-swing; the faster duration starts only at the next swap.
    /// </summary>
    public virtual void BecomeAngry()
    {
        this.isAngry = true;
        this.qA = this.qAAngry;
        this.qB = this.qBAngry;
    }
    
    public virtual void Update()
    {
        // A damaged monster makes the arm angry even if Leaper.BecomeAngry has not yet run.
        if (!this.isAngry && this.leaper.monster.health < this.leaper.monster.maxHealth) this.BecomeAngry();
        this.transform.localRotation = Quaternion.Lerp(this.qA, this.qB, Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage()));
        if (this.ssh.IsDone()) this.SwitchQuaternions();
    }

    public virtual void Main()
    {
    }
}
