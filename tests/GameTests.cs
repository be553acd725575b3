using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEventAggregator;
using Xunit;

// The tests share EventAggregator and the stand-in's scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test's log starts empty.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output is redirected before Begin so that lines printed while the scene is built are
        // captured too.
        System.Console.SetOut(output);
        Program.Begin();
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Run(command);
        }
    }

    static T Find<T>() where T : Object
    {
        // Searches again on each call and gives null when nothing active of that type exists.
        return GameObject.FindObjectOfType<T>();
    }

    static string Line(string key)
    {
        // Expected text comes from DialogueHolder's table, so the tests never copy a line's
        // wording.
        return new DialogueHolder().AllDialogue[key];
    }

    /// <summary>
    /// GameObject.Find matches only active objects; a missing name gives null and this line then
    /// throws.
    /// </summary>
    static InteractableState StateOf(string name) { return GameObject.Find(name).GetComponent<Interactable>().State; }
    static Text Tutorial { get { return Find<TutText>().text; } }
    /// <summary>
    /// The Bubble object has an Image and a SpeechBubble but no Text, so the search goes on to its
    /// child's Text.
    /// </summary>
    static Text Bubble { get { return Find<SpeechBubble>().GetComponentInChildren<Text>(); } }
    static Stage CurrentStage { get { return Find<BearRoutineManager>().CurrentStage; } }
    static Vector3 BearAt { get { return Find<BearController>().transform.position; } }
    /// <summary>
    /// Willingness comes first: two objects with 2 willingness each read "4/0".
    /// </summary>
    static string Labels { get { var game = Find<GameManager>(); return game.wText.text + "/" + game.fText.text; } }

    [Fact]
    public void TutorialShowsTheIntroThenTheInstructionsThenHides()
    {
        Assert.StartsWith(Line("intro_start_0"), Tutorial.text);
        Play("click Bear");
        Assert.Contains("Arrow Keys", Tutorial.text);
        Play("click Bear");
        Assert.False(Tutorial.gameObject.activeSelf);

        Program.Begin();
        // At 9.8 s the intro still shows, and by 10.2 s the tutorial line has replaced it without
        // any click.
        Play("wait 9.8");
        Assert.StartsWith(Line("intro_start_0"), Tutorial.text);
        Play("wait 0.4");
        Assert.StartsWith(Line("tutorial_start_0"), Tutorial.text);
        Assert.True(Tutorial.gameObject.activeSelf);
        Play("wait 10");
        Assert.False(Tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void ClicksSwitchObjectsOnlyWhilePlanning()
    {
        // During morning planning each click flips an object, Bath from Off to On and Shampoo from
        // On to Off; once the routine starts, Toast stays Off.
        Play("click Bath", "click Shampoo");
        Assert.Equal(InteractableState.On, StateOf("Bath"));
        Assert.Equal(InteractableState.Off, StateOf("Shampoo"));
        Play("start", "click Toast");
        Assert.Equal(InteractableState.Off, StateOf("Toast"));
    }

    [Fact]
    public void StartBeginsARoutineOnlyFromAPlanningStage()
    {
        Play("start");
        Assert.Equal(Stage.Morning, CurrentStage);
        // A second start during the morning changes nothing.
        Play("start");
        Assert.Equal(Stage.Morning, CurrentStage);
        // 10.5 s covers the whole morning, which leaves the evening planning stage.
        Play("wait 10.5");
        Assert.Equal(Stage.EveningPlan, CurrentStage);
        Play("start");
        Assert.Equal(Stage.Evening, CurrentStage);
    }

    [Fact]
    public void TheMorningAsTheSceneStands()
    {
        // Bath is Off and has a stat, so the bear passes it for Shampoo.
        Play("start", "wait 3.5");
        Assert.Equal(new Vector3(0, 0, 0), BearAt);
        Assert.Equal(Line("shampoo_start_0"), Bubble.text);
        // shampoo_end_0 has no line: it is logged and the bubble keeps the last one.
        Play("wait 2");
        Assert.Contains("MISSING DIALOGUE KEY: shampoo_end_0", output.ToString());
        Assert.Equal(Line("shampoo_start_0"), Bubble.text);
        Play("wait 3");
        // Cereal is the kitchen's third object, at 10 - 2 + 2 * 2 = 12.
        Assert.Equal(new Vector3(12, 0, 0), BearAt);
        Assert.Equal(Line("cereal_start_0"), Bubble.text);
        Play("wait 2");
        Assert.Equal(Stage.EveningPlan, CurrentStage);
        Assert.Equal(Line("neutral_start_0"), Bubble.text);
        Play("wait 4");
        // The neutral remark hides between 4 and 5 s after it appears.
        Assert.True(Bubble.enabled);
        Play("wait 1");
        Assert.False(Bubble.enabled);
    }

    [Fact]
    public void EachObjectsStatsAddUpOnTheLabels()
    {
        // Bath adds 0/2 and Toast adds 2/0, for 2 and 2, which brings the mixed remark.
        Play("click Bath", "click Toast", "start", "wait 10.5");
        Assert.Equal(2, Find<GameManager>().Willingness);
        Assert.Equal(2, Find<GameManager>().Frustration);
        Assert.Equal("2/2", Labels);
        Assert.Equal(Line("mixed_start_0"), Bubble.text);
    }

    [Fact]
    public void TheEndOfMorningRemarkFollowsTheStats()
    {
        // Bath alone gives 0/2 and the frustrated remark; Toast alone, after a fresh start, gives
        // 2/0 and the willing one.
        Play("click Bath", "start", "wait 10.5");
        Assert.Equal(Line("frustrated_start_0"), Bubble.text);
        Program.Begin();
        Play("click Toast", "start", "wait 10.5");
        Assert.Equal(Line("willing_start_0"), Bubble.text);
    }

    [Fact]
    public void TheEndingIsWonOnlyWithWillingnessAboveFrustrationAndAtLeastFour()
    {
        // Toast in the morning and Otter in the evening add 2 willingness each, so 4/0 meets both
        // conditions.
        Play("click Toast", "start", "wait 10.5", "click Otter", "start", "wait 10.5");
        Assert.Equal("4/0", Labels);
        Assert.Equal(Line("willing_start_1"), Bubble.text);
        Play("wait 5");
        Assert.StartsWith(Line("win_start_0"), Tutorial.text);
        Assert.True(Tutorial.gameObject.activeSelf);
        Play("click Bear");
        Assert.Equal(Stage.MorningPlan, CurrentStage);
        Assert.StartsWith(Line("intro_start_0"), Tutorial.text);

        // A click while the ending waits to show does not cancel it.
        Play("click Toast", "start", "wait 10.5", "start", "wait 10.5", "click Bear", "wait 5");
        Assert.Equal("2/0", Labels);
        Assert.StartsWith("I know I can win him over", Tutorial.text);
    }

    [Fact]
    public void StartingAfreshMidMorningPlaysAFreshScene()
    {
        // By 6 s Bath's frustration has been counted: 0/2.
        Play("click Bath", "start", "wait 6");
        Assert.Equal("0/2", Labels);
        // R starts afresh: the stats, the stage and the object states all go back to how the scene
        // starts.
        Play("key R");
        Assert.Equal("0/0", Labels);
        Assert.Equal(Stage.MorningPlan, CurrentStage);
        Assert.Equal(InteractableState.Off, StateOf("Bath"));
        Play("start", "wait 3.5");
        // Exactly one bear exists, so none of the old scene's objects survived.
        Assert.Single(GameObject.FindObjectsOfType<BearController>());
        Assert.Equal(new Vector3(0, 0, 0), BearAt);
        Assert.Equal(Line("shampoo_start_0"), Bubble.text);
        Play("wait 7");
        Assert.Equal(Line("neutral_start_0"), Bubble.text);
        Assert.Equal("0/0", Labels);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void TheCameraPansWhilePlanningAndFollowsTheBearInARoutine()
    {
        var camera = Camera.main;
        Assert.Equal(new Vector3(-5, 0, -10), camera.transform.position);
        Assert.Equal(10f, camera.orthographicSize);
        Play("hold Right 1");
        // Holding Right for 1 s moves the planning view from x -5 to x 5.
        Assert.Equal(new Vector3(5, 0, -10), camera.transform.position);
        Play("start");
        // Starting the routine zooms in to 6 and centres the view on the bear at x -8.
        Assert.Equal(6f, camera.orthographicSize);
        Assert.Equal(new Vector3(-8, 0, -10), camera.transform.position);
        Play("hold Left 1");
        Assert.Equal(-4, camera.transform.position.x, 2);
        Play("wait 1.5");
        Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
        Play("wait 8");
        // Once the routine is over, the planning view and its size come back.
        Assert.Equal(new Vector3(-5, 0, -10), camera.transform.position);
        Assert.Equal(10f, camera.orthographicSize);
    }

    [Fact]
    public void TheBearAnimatesAndFacesHisWayAndOnlyOnObjectsWithAClipSound()
    {
        Play("click Bath", "start", "wait 0.5");
        // Walking right, from x -8 toward Bath at -2, gives a y rotation of 180.
        Assert.Equal(new Vector3(0, 180, 0), Find<BearController>().transform.eulerAngles);
        Play("wait 10", "click Television", "start", "wait 10");
        var log = output.ToString();
        Assert.Contains("Bath animates: Clicked", log);
        // Carriage returns are dropped so the two adjacent lines match on any platform.
        Assert.Contains("Bear animates: StartWalk\nBear animates: EndWalk", log.Replace("\r", ""));
        Assert.Contains("Bear animates: StartInteract", log);
        Assert.Contains("Bear animates: EndInteract", log);
        Assert.Contains("Interacting with Television with state Off", log);
        // Counts the "sound: " lines: Bath has a clip and is On, while Television has a clip but
        // was switched Off, so exactly one sound plays.
        Assert.Equal(1, log.Split("sound: ").Length - 1);
        Assert.Contains("sound: Bath", log);
    }

    [Fact]
    public void AFailedObjectSendsTheBearToTheRoomsNextObject()
    {
        // With Shampoo switched Off its failing line shows, and then the bear moves on to Bespoke
        // at x 2.
        Play("click Shampoo", "start", "wait 3.5");
        Assert.Equal(Line("shampoo_start_1"), Bubble.text);
        Play("wait 5");
        Assert.Equal(new Vector3(2, 0, 0), BearAt);
        Assert.Equal(Line("bespoke_start_0"), Bubble.text);
    }

    [Fact]
    public void ARoomThatRunsOutShowsItsLineAndTheRoutineGoesOn()
    {
        Play("click Shampoo", "click Bespoke", "start", "wait 8.5");
        // Shampoo's end line came 2 s after its start line, so the start line's timer no longer hides it.
        Assert.True(Bubble.enabled);
        Assert.Equal(Line("shampoo_end_1"), Bubble.text);
        Play("wait 2");
        // Bath, Shampoo and Bespoke are all Off, so the bathroom runs out and its end line shows,
        // yet the stage is still Morning.
        Assert.Equal(Line("bathroom_end_0"), Bubble.text);
        Assert.Equal(Stage.Morning, CurrentStage);
        Play("wait 4");
        Assert.Equal(new Vector3(12, 0, 0), BearAt);
        Assert.Equal(Line("cereal_start_0"), Bubble.text);

        // A room whose objects are all Off and all have stats runs out before the bear goes there.
        Program.Begin();
        // Cereal has no stats in the scene; with 1 willingness and clicked Off, all three kitchen
        // objects are Off and have stats.
        GameObject.Find("Cereal").GetComponent<Interactable>().Willingness = 1;
        Play("click Cereal", "start", "wait 5.5");
        Assert.Contains("Firing dialogue kitchen_end_0", output.ToString());
        Assert.Equal(Stage.EveningPlan, CurrentStage);
        Assert.Equal(new Vector3(0, 0, 0), BearAt);
    }

    class Ping
    {
    }

    class Pong
    {
    }

    /// <summary>
    /// Counts each message type it receives, to show which registrations reach it.
    /// </summary>
    class Recorder : BaseClass, IListener<Ping>, IListener<Pong>
    {
        public int Pings, Pongs;
        public void Handle(Ping message) { Pings++; }
        public void Handle(Pong message) { Pongs++; }
    }

    [Fact]
    public void EventAggregatorReachesOnlyRegisteredListeners()
    {
        var plain = new Recorder();
        EventAggregator.Register<Ping>(plain);
        EventAggregator.SendMessage(new Ping());
        // After UnRegister the second Ping is not counted, which leaves 1.
        EventAggregator.UnRegister<Ping>(plain);
        EventAggregator.SendMessage(new Ping());
        Assert.Equal(1, plain.Pings);

        // A listing twice over is rebuilt from the live scripts: GameManager once.
        EventAggregator.Register<AdjustStatsEvent>(Find<GameManager>());
        EventAggregator.UpdateCache<AdjustStatsEvent>();
        // From 0/0 this gives 3/1; a double listing would have given 6/2.
        EventAggregator.SendMessage(new AdjustStatsEvent(3, 1));
        Assert.Equal("3/1", Labels);

        var script = new GameObject("Recorder").AddComponent<Recorder>();
        Play("wait 0.05");
        EventAggregator.SendMessage(new Ping());
        EventAggregator.SendMessage(new Pong());
        Program.Begin();
        // After Begin the recorder's scene is gone, so these messages are not counted, which
        // leaves one of each.
        EventAggregator.SendMessage(new Ping());
        EventAggregator.SendMessage(new Pong());
        Assert.Equal(1, script.Pings);
        Assert.Equal(1, script.Pongs);
    }
}
