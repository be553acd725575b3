/*
 * An object that the player toggles with Click and the bear uses with Interact. Interact sends
 * StartBearInteractEvent and starts a coroutine. After InteractTime seconds the coroutine sends
 * the object's stat changes and an EndBearInteractEvent, whose result is whether the object is On
 * at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEventAggregator;

public class Interactable : MonoBehaviour
{
	public InteractableState State;
	public Vector3 Position { get { return transform.position; } }
	public int Frustration;
	public int Willingness;
	private Animator animator;
	public float InteractTime = 2f;
    public AudioClip InteractionAudio;
	
	void Awake ()
	{
		animator = GetComponent<Animator>();	
	}

    public void Click()
    {
        if (State == InteractableState.Off)
        {
            // Click flips Off to On; any other state becomes Off.
            State = InteractableState.On;
        }
        else
        {
            State = InteractableState.Off;
        }

        if (animator != null)
        {
            animator.SetTrigger("Clicked");
        }
        else
        {
            Debug.Log("Interactable " + gameObject + " should probably have an animator");
        }
    }
    
	public void Interact()
	{
		Debug.Log ("Interacting with " + gameObject.name + " with state " + State);
		StartBearInteractEvent message = new StartBearInteractEvent(this);
		EventAggregator.SendMessage(message);
		StartCoroutine(DoInteraction());
	}
	
	//this is just a way to only take input after Bear is done interacting
	IEnumerator DoInteraction ()
	{
		Debug.Log ("Interacting for " + InteractTime + " seconds");
		
		yield return new WaitForSeconds(InteractTime);

		Debug.Log ("Done interacting with " + gameObject.name + " with state " + State);

		// The stats are sent whatever the state; the constructor takes willingness first, then
		// frustration.
		AdjustStatsEvent adjust = new AdjustStatsEvent(Willingness, Frustration);
		EventAggregator.SendMessage (adjust);

		// The state is read after the wait, so a click during the interaction changes the result
		// the routine manager sees.
		bool interactionSucceeded = State == InteractableState.On;
        EndBearInteractEvent interaction = new EndBearInteractEvent(this, interactionSucceeded);
		EventAggregator.SendMessage(interaction);
	}
}
