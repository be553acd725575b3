/*
 * Runs a tutorial panel. Chained ten-second coroutines show an intro, then instructions, then hide
 * the panel, and a click can skip ahead. After the evening RoutineEndedEvent, it waits five
 * seconds and compares the GameManager totals to pick an ending message. A click then reloads
 * scene 0. The step field records the phase, and introTimer holds whichever intro coroutine is
 * pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEventAggregator;

public class TutText : MonoBehaviour, IListener<RoutineEndedEvent> {
    public Text text;
    public Image image;
    private float displayTime = 0;
    int step = 0;
    private Coroutine introTimer;

    void Awake () {
        introTimer = StartCoroutine(UpdateText());
    }

    void Start() {
        EventAggregator.Register<RoutineEndedEvent>(this);
        image.gameObject.SetActive(true);
        text.gameObject.SetActive(true);
    }

    void OnDestroy() {
        EventAggregator.UnRegister<RoutineEndedEvent>(this);
    }

    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            // Stops the intro's pending timer so it cannot later overwrite or hide what this click
            // shows. A pending ending still shows.
            StopCoroutine(introTimer);
            // Step 0 means the intro is still up, so a click jumps to the instructions, which here
            // include the arrow-key hint.
            if (step == 0) {
                step = 1;

                text.text = "Bear's going to start his routine, so I've only got a few moments to work my magic.\n\nClick any object to interact with it and change his routine, use Arrow Keys to pan left/right.";
            } 
            else if (step == 3) {
                // Only ShowEndText sets step 3, so this branch runs only once the ending message
                // is showing.
                StopAllCoroutines();
                SceneManager.LoadScene(0);

            }
            else {
                image.gameObject.SetActive(false);
                text.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator UpdateText() {
        yield return new WaitForSeconds(10);
        step = 1;

        text.text = "Bear's going to start his routine, so I've only got a few moments to work my magic.\n\nClick any object to interact with it and change his routine.";
        // Storing the hide timer in introTimer lets a click during the instructions stop it
        // instead of the finished intro coroutine.
        introTimer = StartCoroutine(HideText());
    }

    IEnumerator HideText() {
        yield return new WaitForSeconds(10);
        step = 2;

        image.gameObject.SetActive(false);
        text.gameObject.SetActive(false);
    }

    public void Handle(RoutineEndedEvent message)
    {
        if (message.EndedStage != Stage.Evening) return;

        StartCoroutine(ShowEndText());
    }

    IEnumerator ShowEndText() {
        yield return new WaitForSeconds(5);
        GameManager manager = FindObjectOfType<GameManager>();
        // A win needs willingness above frustration and at least 4. For example, 4 against 3 wins,
        // but 4 against 4 or 3 against 0 does not.
        if (manager.Willingness > manager.Frustration && manager.Willingness >= 4) {
            text.text = "I knew that all he needed was a little push.\n\nHopefully, it sticks around for a little.";
        }
        else {
            text.text = "I know I can win him over, I just can't push him too hard.";
        }
        image.gameObject.SetActive(true);
        text.gameObject.SetActive(true);
        step = 3;
    }

    IEnumerator ResetGame(float time = 5) {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(0);
    }
}
