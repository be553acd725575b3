/*
 * A serializable pair: a label for logging and the room the bear visits for this step.
 */
using UnityEngine;

[System.Serializable]
public class BearRoutineStep
{
    public string StepName;
    public Room Room;
}
