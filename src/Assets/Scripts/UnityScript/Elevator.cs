/*
 * Holds an elevator's Unity references: a button panel, top and bottom doors, top and bottom spark
 * effects, three audio sources and the isUp flag, with no behaviour.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Elevator : MonoBehaviour
{
    public ElevatorButtonPanel buttonPanel;

    public bool isUp;

    public ParticleSystem sparksTop;

    public ParticleSystem sparksBottom;

    public AudioSource movingSound;

    public AudioSource startSound;

    public AudioSource endSound;

    public ElevatorDoor topDoor;

    public ElevatorDoor bottomDoor;
}
