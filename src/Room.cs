/*
 * A room holds its child Interactables in hierarchy order, plus an ObjectIndex cursor into them.
 * TryInteract runs the current object and advances the cursor, or sends RoomWasEmptyEvent once the
 * cursor is past the end. GetRoomObject peeks without advancing and returns null in that case.
 */
using UnityEngine;
using UnityEventAggregator;

public class Room : MonoBehaviour
{
    public string RoomName;
    public Transform IdlePosition;
    private Interactable[] RoomObjects;
    public int ObjectIndex;
    private float moveTime;
    private float totalTime = 4f;

    void Awake()
    {
        if (IdlePosition == null)
            IdlePosition = transform;

        // GetComponentsInChildren also searches the room's own GameObject and, by default, skips
        // inactive objects.
        RoomObjects = GetComponentsInChildren<Interactable>();
    }

    public void TryInteract()
    {
        if (ObjectIndex < RoomObjects.Length)
        {
            RoomObjects[ObjectIndex].Interact();
            ObjectIndex++;
        }
        else
        {
            Debug.Log("Room is Empty");
            RoomWasEmptyEvent message = new RoomWasEmptyEvent(this);
            EventAggregator.SendMessage(message);
        }
    }

    public Interactable GetRoomObject()
    {
        if (ObjectIndex < RoomObjects.Length)
        {
            return RoomObjects[ObjectIndex];
        }
        else
        {
            return null;
        }
    }
}
