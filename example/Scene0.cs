// Example start: builds the game's one scene, as the engine's scene file would, from what src/ implies.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static InteractableState;

public static class Scene0
{
    public static void Build()
    {
        // It is tagged MainCamera so that Camera.main finds it; the tests expect the planning view
        // at (-5, 0, -10) with size 10, and expect a routine to return to it.
        var camera = Make("Main Camera", new Vector3(-5, 0, -10), null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<CameraController>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<ReceiveSFX>();

        // The engine's serializer gives a public list as an empty one.
        Make("Dialogue", Vector3.zero, null).AddComponent<DialogueManager>().AllDialogue = new List<DialogueEntry>();

        // The bear starts at x -8, to the left of every room; when a routine starts, the camera
        // jumps to this x.
        var bear = Make("Bear", new Vector3(-8, 0, 0), null);
        bear.AddComponent<Animator>();
        bear.AddComponent<BearController>();
        bear.AddComponent<BearAnimator>();

        // Each tuple gives a name, the starting state, willingness, frustration, and whether the
        // object gets a clip. Rooms stand 10 apart and their objects land at x-2, x and x+2: Bath
        // at -2, Shampoo at 0, Bespoke at 2.
        var bathroom = MakeRoom("Bathroom", 0, ("Bath", Off, 0, 2, true), ("Shampoo", On, 0, 0, false), ("Bespoke", On, 2, 0, false));
        var kitchen = MakeRoom("Kitchen", 10, ("Toast", Off, 2, 0, false), ("Eggs", Off, 0, 2, false), ("Cereal", On, 0, 0, false));
        var livingroom = MakeRoom("Livingroom", 20, ("Otter", Off, 2, 0, false), ("News", Off, 0, 2, false), ("Television", On, 0, 0, true));
        var bedroom = MakeRoom("Bedroom", 30, ("Instrument", Off, 2, 0, true), ("Music", Off, 0, 2, true), ("Tool", On, 0, 0, false));

        var routine = Make("Routine", Vector3.zero, null).AddComponent<BearRoutineManager>();
        // Steps run in list order: the bathroom before the kitchen, and the living room before the
        // bedroom.
        routine.MorningRoutineSteps = new List<BearRoutineStep> { Step("Shower", bathroom), Step("Breakfast", kitchen) };
        routine.EveningRoutineSteps = new List<BearRoutineStep> { Step("Watch TV", livingroom), Step("Hobby", bedroom) };

        var game = Make("Game", Vector3.zero, null);
        var manager = game.AddComponent<GameManager>();
        manager.wText = Make("W", Vector3.zero, game).AddComponent<Text>();
        manager.fText = Make("F", Vector3.zero, game).AddComponent<Text>();
        // Both labels start at 0, which matches the stats before any object counts.
        manager.wText.text = manager.fText.text = "0";
        game.AddComponent<InteractionController>().CursorTex = new Texture2D { name = "hand cursor" };

        var bubble = Make("Bubble", Vector3.zero, null);
        bubble.AddComponent<Image>();
        bubble.AddComponent<SpeechBubble>();
        // The bubble's Text sits on a child, so the code reaches it through
        // GetComponentInChildren.
        Make("Bubble Text", Vector3.zero, bubble).AddComponent<Text>();

        var tutorial = Make("Tutorial", Vector3.zero, null);
        var tutText = tutorial.AddComponent<TutText>();
        tutText.image = Make("Tutorial Image", Vector3.zero, tutorial).AddComponent<Image>();
        tutText.text = Make("Tutorial Text", Vector3.zero, tutorial).AddComponent<Text>();
        var lines = new DialogueHolder().AllDialogue;
        // The tutorial opens on the two intro lines, with a blank line between them.
        tutText.text.text = lines["intro_start_0"] + "\n\n" + lines["intro_end_0"];

        Make("Start Button", Vector3.zero, null).AddComponent<StartRoutineButton>();
    }

    static GameObject Make(string name, Vector3 position, GameObject parent)
    {
        var made = new GameObject(name);
        made.transform.position = position;
        // A null parent leaves the object at the root, and parenting does not change its world
        // position.
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// A room at x with its objects 2 apart around it, each clickable and with its own stats.
    /// </summary>
    static Room MakeRoom(string name, float x, params (string name, InteractableState state, int willingness, int frustration, bool clip)[] objects)
    {
        var room = Make(name, new Vector3(x, 0, 0), null);
        for (int i = 0; i < objects.Length; i++)
        {
            // Objects go 2 apart starting at x-2: for the kitchen at 10, i = 0, 1 and 2 give 8, 10
            // and 12.
            var made = Make(objects[i].name, new Vector3(x - 2 + 2 * i, 0, 0), room);
            made.tag = "Interactable";
            var interactable = made.AddComponent<Interactable>();
            interactable.State = objects[i].state;
            interactable.Willingness = objects[i].willingness;
            interactable.Frustration = objects[i].frustration;
            if (objects[i].clip)
            {
                interactable.InteractionAudio = new AudioClip { name = objects[i].name };
            }
            made.AddComponent<Animator>();
            // Each box is 1.5 by 1.5 and centres are 2 apart, so a point hits an object only when
            // it is within 0.75 of it on both axes, and no two boxes overlap.
            made.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        }
        // Room is added once all the children exist, and it is what the routine steps refer to.
        return room.AddComponent<Room>();
    }

    static BearRoutineStep Step(string name, Room room)
    {
        return new BearRoutineStep { StepName = name, Room = room };
    }
}
