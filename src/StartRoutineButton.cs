/*
 * Broadcasts a StartRoutineEvent when pressed, but only during a planning stage, read from the
 * BearRoutineManager found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEventAggregator;

public class StartRoutineButton : MonoBehaviour {

    private BearRoutineManager routine;

    void Awake()
    {
        routine = FindObjectOfType<BearRoutineManager>();
    }

    public void StartRoutine() {

        if (routine.CurrentStage == Stage.Morning ||
            routine.CurrentStage == Stage.Evening)
            return;

        StartRoutineEvent message = new StartRoutineEvent();
        EventAggregator.SendMessage<StartRoutineEvent>(message);
    }
}
