/*
 * Runs the bear's daily routine as a sequence of stages, each with an ordered list of steps that
 * name rooms. AdvanceRoutine moves to the next Stage and, for Morning or Evening, starts the first
 * step. TryAdvanceRoutineStep sends StartNextRoutineStepEvent for the next usable step. After each
 * interaction, a successful result advances to the next step and a failed one retries the same
 * room through RetryRoutineStepEvent. An empty room also advances. CurrentStepIndex and each
 * Room's ObjectIndex together record progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEventAggregator;

public class BearRoutineManager : MonoBehaviour, IListener<EndBearInteractEvent>, IListener<StartRoutineEvent>, IListener<TryNextRoomObjectEvent>, IListener<RoomWasEmptyEvent>
{
    public List<BearRoutineStep> MorningRoutineSteps;
    public List<BearRoutineStep> EveningRoutineSteps;
    public int CurrentStepIndex;
    public BearRoutineStep CurrentStep;
    public Stage CurrentStage;

    void Start()
    {
        EventAggregator.Register<StartRoutineEvent>(this);
        EventAggregator.Register<EndBearInteractEvent>(this);
        EventAggregator.Register<TryNextRoomObjectEvent>(this);
        EventAggregator.Register<RoomWasEmptyEvent>(this);
    }

    void OnDestroy()
    {
        EventAggregator.UnRegister<StartRoutineEvent>(this);
        EventAggregator.UnRegister<EndBearInteractEvent>(this);
        EventAggregator.UnRegister<TryNextRoomObjectEvent>(this);
        EventAggregator.UnRegister<RoomWasEmptyEvent>(this);
    }

    /// <summary>
    /// Any stage other than Morning or Evening returns without doing anything. An object with a
    /// nonzero Frustration or Willingness that is switched Off is passed over: the method
    /// increments the room's ObjectIndex and recurses. As a result the bear is only sent toward
    /// objects that are On or have no stat effect. Example: for room objects [A Off with
    /// Willingness 1, B On], A is skipped and the step is sent for B.
    /// </summary>
    void TryAdvanceRoutineStep()
    {
        List<BearRoutineStep> currentSteps = null;

        if (CurrentStage == Stage.Morning)
        {
            currentSteps = MorningRoutineSteps;
        }
        else if (CurrentStage == Stage.Evening)
        {
            currentSteps = EveningRoutineSteps;
        }
        else
        {
            return;
        }

        BearRoutineStep nextStep = null;
        if (CurrentStepIndex < currentSteps.Count)
        {
            nextStep = currentSteps[CurrentStepIndex];
            Interactable interactOption = nextStep.Room.GetRoomObject();
            // Once every object has been skipped, the step is used up and the room reports itself
            // empty, which moves on to the next step.
            if (interactOption == null)
            {
                // The index is advanced before TryInteract because the room's RoomWasEmptyEvent
                // handler calls TryAdvanceRoutineStep again synchronously, and that call must see
                // the following step.
                CurrentStepIndex++;
                CurrentStep = nextStep;
                nextStep.Room.TryInteract();
                return;
            }
            if (interactOption.Frustration != 0 || interactOption.Willingness != 0)
            {
                if (interactOption.State == InteractableState.Off)
                {
                    nextStep.Room.ObjectIndex++;
                    TryAdvanceRoutineStep();
                    return;
                }
            }
        }
        else
        {
            Debug.Log("Out of steps in routine!");
            AdvanceRoutine();
            return;
        }

        Debug.Log("Starting step: " + nextStep.StepName);
        StartNextRoutineStepEvent startNextStep = new StartNextRoutineStepEvent(nextStep);
        EventAggregator.SendMessage(startNextStep);
        CurrentStepIndex++;
        CurrentStep = nextStep;
    }

    void TryAdvanceRoom()
    {
        Debug.Log("Retrying room");
        RetryRoutineStepEvent message = new RetryRoutineStepEvent(CurrentStep);
        EventAggregator.SendMessage(message);
    }

    public void AdvanceRoutine()
    {
        CurrentStepIndex = 0;
        Stage prevStage = CurrentStage;
        // This relies on the declaration order of the Stage enum to step from one stage to the
        // next. RoutineStartedEvent is sent afterwards for every stage, including the ones that
        // are not routines.
        CurrentStage = CurrentStage + 1;
        Debug.Log("Starting routine " + CurrentStage);
        if (CurrentStage == Stage.Morning || CurrentStage == Stage.Evening)
        {
            TryAdvanceRoutineStep();
        }
        else
        {
            Debug.Log("Ending routine " + prevStage + ", starting " + CurrentStage.ToString());
            RoutineEndedEvent message = new RoutineEndedEvent(prevStage);
            EventAggregator.SendMessage(message);
        }
        RoutineStartedEvent outMessage = new RoutineStartedEvent(CurrentStage);
        EventAggregator.SendMessage(outMessage);
    }

    public void Handle(TryNextRoomObjectEvent message)
    {
        TryAdvanceRoom();
    }

    public void Handle(StartRoutineEvent message)
    {
        AdvanceRoutine();
    }

    public void Handle(EndBearInteractEvent message)
    {
        // InteractionResult is true when the object was On at the end of its interaction.
        if (message.InteractionResult)
        {
            TryAdvanceRoutineStep();
        }
        else
        {
            TryAdvanceRoom();
        }
    }

    public void Handle(RoomWasEmptyEvent message)
    {
        Debug.Log("Room had no usable objects; moving to new room.");
        TryAdvanceRoutineStep();
    }
}
