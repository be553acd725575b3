/*
 * Shows the bear's lines in a speech bubble in response to routine events. In Awake it copies
 * every entry from a new DialogueHolder into the serialized list and into a lookup with lowercased
 * keys. The handlers build a key from the event's target and show the matching message. When a
 * Morning or Evening routine ends, a summary line is chosen by comparing GameManager's Frustration
 * and Willingness.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEventAggregator;

[System.Serializable]
public class DialogueEntry
{
    public string Key;
    public string Message;
    public DialogueEntry(string k, string m)
    {
        // Lowercasing here matches the lowercased names that the lookups build.
        Key = k.ToLower();
        Message = m;
    }
}

public class DialogueManager : MonoBehaviour, IListener<StartBearInteractEvent>, IListener<EndBearInteractEvent>, IListener<RoomWasEmptyEvent>, IListener<RoutineEndedEvent>
{
    public List<DialogueEntry> AllDialogue;
    private SpeechBubble bubble;
    private Dictionary<string, DialogueEntry> dialogue;
    private GameManager game;
    private DialogueHolder dialogueHolder = new DialogueHolder();


    void Awake()
    {
        bubble = FindObjectOfType<SpeechBubble>();
        dialogue = new Dictionary<string, DialogueEntry>();
        game = FindObjectOfType<GameManager>();
        foreach (var line in dialogueHolder.AllDialogue)
        {
            // Holder keys that differ only in letter case collapse to the first one seen; the
            // later ones are logged and skipped.
            if (dialogue.ContainsKey(line.Key.ToLower()))
            {
                Debug.Log("Dictionary already contains " + line.Key);
                continue;
            }
            else
            {
                DialogueEntry entry = new DialogueEntry(line.Key, line.Value);
                AllDialogue.Add(entry);
                dialogue.Add(entry.Key, entry);
            }
        }
    }

    void Start()
    {
        EventAggregator.Register<StartBearInteractEvent>(this);
        EventAggregator.Register<EndBearInteractEvent>(this);
        EventAggregator.Register<RoomWasEmptyEvent>(this);
        EventAggregator.Register<RoutineEndedEvent>(this);
    }

    void OnDestroy()
    {
        EventAggregator.UnRegister<StartBearInteractEvent>(this);
        EventAggregator.UnRegister<EndBearInteractEvent>(this);
        EventAggregator.UnRegister<RoomWasEmptyEvent>(this);
        EventAggregator.UnRegister<RoutineEndedEvent>(this);
    }

    void FireDialogue(Interactable target, string startOrEnd)
    {
        // Example: an object named "Shampoo" whose state has value 1 gives "shampoo_end_1" at the
        // end of the interaction.
        string key = target.name.ToLower() + "_";
        key = key + startOrEnd + "_";
        key = key + ((int)target.State).ToString();
        // A missing key is logged rather than thrown, so the bubble keeps whatever it last showed.
        if (dialogue.ContainsKey(key))
        {
            Debug.Log("Firing dialogue " + key);
            bubble.ShowText(dialogue[key].Message);
        }
        else
        {
            Debug.Log("MISSING DIALOGUE KEY: " + key);
        }
    }

    public void Handle(StartBearInteractEvent message)
    {
        FireDialogue(message.Target, "start");
    }
    public void Handle(EndBearInteractEvent message)
    {
        FireDialogue(message.Target, "end");
    }
    public void Handle(RoomWasEmptyEvent message)
    {
        // The suffix is always end_0, so a room named "Kitchen" shows "kitchen_end_0".
        string key = message.Target.name.ToLower()+ "_";
        key = key + "end_0";
        if (dialogue.ContainsKey(key))
        {
            Debug.Log("Firing dialogue " + key);
            bubble.ShowText(dialogue[key].Message);
        }
        else
        {
            Debug.Log("MISSING DIALOGUE KEY: " + key);
        }
    }

    public void Handle(RoutineEndedEvent message)
    {
        // Choice order: neutral when both stats are zero, frustrated when Frustration is higher,
        // willing when Willingness is higher, and otherwise mixed, which is a nonzero tie.
        // Example: Frustration 2 and Willingness 2 give mixed. These lookups use the indexer, so
        // an absent key would throw KeyNotFoundException. Other stages show nothing.
        if (message.EndedStage == Stage.Morning)
        {
            if (game.Frustration == 0 && game.Willingness == 0)
            {
                bubble.ShowText(dialogue["neutral_start_0"].Message);
            }
            else if (game.Frustration > game.Willingness)
            {
                bubble.ShowText(dialogue["frustrated_start_0"].Message);
            }
            else if (game.Willingness > game.Frustration)
            {
                bubble.ShowText(dialogue["willing_start_0"].Message);
            }
            else
            {
                bubble.ShowText(dialogue["mixed_start_0"].Message);
            }
        }
        else if (message.EndedStage == Stage.Evening)
        {
            if (game.Frustration == 0 && game.Willingness == 0)
            {
                bubble.ShowText(dialogue["neutral_start_1"].Message);
            }
            else if (game.Frustration > game.Willingness)
            {
                bubble.ShowText(dialogue["frustrated_start_1"].Message);
            }
            else if (game.Willingness > game.Frustration)
            {
                bubble.ShowText(dialogue["willing_start_1"].Message);
            }
            else
            {
                bubble.ShowText(dialogue["mixed_start_1"].Message);
            }
        }
    }
}
