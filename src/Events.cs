/*
 * Plain message classes carried by EventAggregator. SendMessage looks up listeners by each
 * message's runtime type, so each class is its own channel. Fields are set in constructors and
 * read directly by the handlers.
 */
using UnityEngine;

public class RoutineEndedEvent
{
    public Stage EndedStage;
    public RoutineEndedEvent(Stage endedStage)
    {
        EndedStage = endedStage;
    }
}

public class RoutineStartedEvent
{
    public Stage CurrentStage;
    public RoutineStartedEvent(Stage stage)
    {
        CurrentStage = stage;
    }
}

/// <summary>
/// This event and TryNextRoomObjectEvent carry no data; receiving one is the whole signal.
/// </summary>
public class StartRoutineEvent
{
}

public class RetryRoutineStepEvent
{
    public BearRoutineStep step;
    public RetryRoutineStepEvent(BearRoutineStep step)
    {
        this.step = step;
    }
}

public class StartNextRoutineStepEvent
{
    public BearRoutineStep step;
    public StartNextRoutineStepEvent(BearRoutineStep step)
    {
        this.step = step;
    }
}

public class StartBearInteractEvent
{
    public Interactable Target;

    public StartBearInteractEvent(Interactable target)
    {
        Target = target;
    }
}

public class EndBearInteractEvent
{
    public Interactable Target;
    /// <summary>
    /// Set from whether the Interactable was On when its interaction finished.
    /// </summary>
    public bool InteractionResult;

    public EndBearInteractEvent(Interactable interactable, bool succeeded)
    {
        Target = interactable;
        InteractionResult = succeeded;
    }
}

public class RoomWasEmptyEvent
{
    public Room Target;
    public RoomWasEmptyEvent(Room room)
    {
        Target = room;
    }
}

public class TryNextRoomObjectEvent
{
}

public class AdjustStatsEvent
{
    public int Willingness;
    public int Frustration;
    public AdjustStatsEvent(int willingness, int frustration)
    {
        Willingness = willingness;
        Frustration = frustration;
    }
}

public class StartBearMoveEvent
{
    /// <summary>
    /// Null on the bear's first move, before BearController has a current room.
    /// </summary>
    public Room StartRoom;
    public Room EndRoom;

    public StartBearMoveEvent(Room start, Room end)
    {
        StartRoom = start;
        EndRoom = end;
    }
}

public class EndBearMoveEvent
{
    public Room StartRoom;
    public Room EndRoom;
}
