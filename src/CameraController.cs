/*
 * Pans the camera to follow the bear between rooms and lets the player scroll during the planning
 * stages. StartBearMoveEvent sets start and end points at the rooms' idle positions, and Update
 * lerps between them over 2 seconds. RoutineStartedEvent switches between a wide planning view and
 * a closer view centred on the bear. The camera reads BearRoutineManager.CurrentStage every frame.
 */
using UnityEngine;
using UnityEventAggregator;

public class CameraController : MonoBehaviour, IListener<StartBearMoveEvent>, IListener<EndBearMoveEvent>, IListener<RoutineStartedEvent>
{
	private float moveTime;
	private Vector3 startPos;
	private Vector3 endPos;
    private BearRoutineManager manager;

	private float totalTime = 2f;
	private float moveSpeed = 0.5f;
	
	void Awake () 
	{
		manager = FindObjectOfType<BearRoutineManager>();
		startPos = transform.position;
		endPos = new Vector3(-5, 0, -10);
        Camera.main.orthographicSize = 10f;
	}
	
	void Start () 
	{
		EventAggregator.Register<StartBearMoveEvent>(this);
		EventAggregator.Register<EndBearMoveEvent>(this);
        EventAggregator.Register<RoutineStartedEvent>(this);
	}

	void OnDestroy ()
	{
		EventAggregator.UnRegister<StartBearMoveEvent>(this);
		EventAggregator.UnRegister<EndBearMoveEvent>(this);
		EventAggregator.UnRegister<RoutineStartedEvent>(this);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// moveTime is reset only when the camera already sits at endPos.
		if (transform.position != endPos)
		{
			moveTime += Time.deltaTime;
			transform.position = Vector3.Lerp (startPos, endPos, moveTime/totalTime);
		}
		else
		{
			moveTime = 0;
		}

        if (manager.CurrentStage == Stage.EveningPlan || manager.CurrentStage == Stage.MorningPlan)
        {
            // let player pan around
            float xInput = Input.GetAxis("Horizontal");
            if (xInput != 0)
            {
                // Both endpoints shift by the same amount, so the lerp target stays consistent and
                // the camera jumps straight to it. Example: with full right input, x grows by 0.5
                // each frame.
                xInput *= moveSpeed;
                startPos.x += xInput;
                endPos.x += xInput;
                transform.position = endPos;
            }
        }
    }
	
    public void Handle (StartBearMoveEvent message) 
	{
		if (message.StartRoom == null)
		{
			startPos = transform.position;
		}
		else
		{
			var newPos = message.StartRoom.IdlePosition.position;
			// y is flattened to 0 and z is fixed at -10, so the camera keeps the same depth in
			// front of the scene.
			startPos = new Vector3(newPos.x, 0, -10);
		}

		var endPosition = message.EndRoom.IdlePosition.position;
		endPos = new Vector3(endPosition.x, 0, -10);
	}

    public void Handle(EndBearMoveEvent message)
    {
    }
    
    public void Handle(RoutineStartedEvent message)
    {
        if(message.CurrentStage == Stage.MorningPlan || message.CurrentStage == Stage.EveningPlan)
        {
            Camera.main.orthographicSize = 10f;
            endPos = new Vector3(-5, 0, -10);
            Camera.main.transform.position = new Vector3(-5, 0, -10);
        }
        else
        {
           // Bear view: zoomed in to size 6 and centred on the bear. startPos is set here so the
           // next lerp begins from this spot.
           Camera.main.orthographicSize = 6f;
            var pos = FindObjectOfType<BearController>().transform.position;
            pos.z = -10f;
            Camera.main.transform.position = pos;
            startPos = pos;
        }
    }
}
