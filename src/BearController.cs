/*
 * Moves the bear between rooms and starts its interactions. Routine events call MoveTo, which
 * records a flat start and end point and sends StartBearMoveEvent. Update then lerps along that
 * path each frame, and on arrival sends EndBearMoveEvent and calls Interact, which hands off to
 * the current room. currentRoom is assigned only after the start event is sent, so that event
 * carries the previous room, which is null on the first move.
 */
using UnityEngine;
using UnityEventAggregator;

public class BearController : MonoBehaviour, IListener<StartNextRoutineStepEvent>, IListener<RetryRoutineStepEvent>
{
	public BearState CurrentState;
	private Transform bearTransform;
	private Vector3 startPos;
	private Vector3 endPos;
	private float moveTime;
	private float moveSpeed = 1f;
	private float totalTime = 3f;
    private int interactionCount;
	
    private Room currentRoom;
	
	void Awake () 
	{
		bearTransform = transform;
	}
	
	void Start () 
	{
		EventAggregator.Register<StartNextRoutineStepEvent>(this);
		EventAggregator.Register<RetryRoutineStepEvent>(this);
	}

	void OnDestroy ()
	{
		EventAggregator.UnRegister<StartNextRoutineStepEvent>(this);
		EventAggregator.UnRegister<RetryRoutineStepEvent>(this);
	}

	void Update () 
	{
		if (CurrentState == BearState.Moving)
		{
			moveTime += Time.deltaTime;
			// Lerp clamps t to 0..1, so with totalTime 3 the bear lands exactly on endPos after 3
			// seconds whatever the distance, and the arrival check below then passes.
			transform.position = Vector3.Lerp(startPos, endPos, moveTime/totalTime);
			
			if (bearTransform.position == endPos)
			{
				moveTime = 0;
				CurrentState = BearState.Idle;
				EndBearMoveEvent message = new EndBearMoveEvent();
				EventAggregator.SendMessage(message);
				Interact();
			}
		}
	}
	
	public void MoveTo (Room room)
	{
		startPos = transform.position;
		endPos = room.GetRoomObject().Position;
		
		//we won't actually be moving in the y axis
		startPos.y = 0;
		endPos.y = 0;
		
		Debug.Log ("Moving from " + startPos + " TO " + endPos);
		
		StartBearMoveEvent message = new StartBearMoveEvent(currentRoom, room);
		EventAggregator.SendMessage(message);
		CurrentState = BearState.Moving;
        currentRoom = room;
	}

    public void Handle(RetryRoutineStepEvent message)
    {
        // A room with no object left is asked to interact in place, which makes it send
        // RoomWasEmptyEvent; otherwise the bear walks back to the room for its next object.
        if (message.step.Room.GetRoomObject() == null)
        {
            message.step.Room.TryInteract();
        }
        else
        {
            MoveTo(message.step.Room);
        }
    }

    public void Handle(StartNextRoutineStepEvent message)
    {
        MoveTo(message.step.Room);
    }

	public void Interact ()
	{
		CurrentState = BearState.Interacting;	
		// The room decides which object runs, and it advances its own ObjectIndex.
		currentRoom.TryInteract();
        interactionCount++;
    }
}
