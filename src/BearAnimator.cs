/*
 * Turns the bear's movement and interaction events into Animator triggers, and turns the bear to
 * face the room it is walking to. It subscribes to the four event types in Start and unsubscribes
 * in OnDestroy, so the handlers run only while the component exists.
 */
using UnityEngine;
using UnityEventAggregator;

public class BearAnimator : MonoBehaviour, IListener<StartBearMoveEvent>, IListener<EndBearMoveEvent>,
IListener<StartBearInteractEvent>, IListener<EndBearInteractEvent>
{
	private Animator bearAnimator;

	void Awake () 
	{
		bearAnimator = GetComponent<Animator>();	
	}

	// Use this for initialization
	void Start () 
	{
		EventAggregator.Register<StartBearMoveEvent>(this);
		EventAggregator.Register<EndBearMoveEvent>(this);
		EventAggregator.Register<StartBearInteractEvent>(this);
		EventAggregator.Register<EndBearInteractEvent>(this);
	}

	void OnDestroy ()
	{
		EventAggregator.UnRegister<StartBearMoveEvent>(this);
		EventAggregator.UnRegister<EndBearMoveEvent>(this);
		EventAggregator.UnRegister<StartBearInteractEvent>(this);
		EventAggregator.UnRegister<EndBearInteractEvent>(this);
	}
	
	public void Handle(StartBearMoveEvent message) 
	{
		// The comparison uses the current object of the destination room. A bear to the right of
		// it keeps zero rotation; otherwise it is turned 180 degrees about y to face the other
		// way.
		if (transform.position.x > message.EndRoom.GetRoomObject().Position.x)
        {
            transform.eulerAngles = Vector3.zero;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180f, 0);
        }

        bearAnimator.SetTrigger("StartWalk");
	}

    public void Handle(EndBearMoveEvent message)
    {
        bearAnimator.SetTrigger("EndWalk");
    }

    public void Handle(StartBearInteractEvent message)
    {
    	bearAnimator.SetTrigger("StartInteract");
    }
    
    public void Handle(EndBearInteractEvent message)
    {
        bearAnimator.SetTrigger("EndInteract");
    }
}
