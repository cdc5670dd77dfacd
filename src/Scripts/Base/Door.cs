/*
 * A door that keeps a reference to a paired door and to a level creator room.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Door : InteractiveObject
{
    public Door sisterDoor;

    public LevelCreatorRoom roomToCreate;

    public Door()
    {
    }
}
