/*
 * Plays an interactable's clip when a bear starts interacting with it, registering with the event
 * aggregator on Start and unregistering on destroy.
 */
using UnityEngine;
using UnityEventAggregator;

public class ReceiveSFX : MonoBehaviour, IListener<StartBearInteractEvent> {

    private AudioSource audio;

	// Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        EventAggregator.Register<StartBearInteractEvent>(this);
	}

	void OnDestroy () {
        EventAggregator.UnRegister<StartBearInteractEvent>(this);
	}
	
    public void Handle(StartBearInteractEvent message) {
        // Only targets that are On and have a clip make a sound.
        if (message.Target.State == InteractableState.On && message.Target.InteractionAudio != null)
            audio.PlayOneShot(message.Target.InteractionAudio);
    }
}
