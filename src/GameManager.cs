/*
 * Adds the willingness and frustration deltas from each AdjustStatsEvent to running totals and
 * shows them in two labels, while Escape quits and F1 or R reloads scene index 0. Events only
 * arrive between Start and OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEventAggregator;

public class GameManager : MonoBehaviour, IListener<AdjustStatsEvent> {

    public int Willingness = 0;
    public int Frustration = 0;
    public Text wText, fText;

    private void Start() {
        EventAggregator.Register<AdjustStatsEvent>(this);
    }

    private void OnDestroy() {
        EventAggregator.UnRegister<AdjustStatsEvent>(this);
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.F1) || Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(0);
        }
    }

    public void Handle(AdjustStatsEvent stat) {
        Debug.Log("Willingness: " + stat.Willingness  + "   Frustration: " + stat.Frustration);
        // The event values are deltas, so totals of 2 and 1 plus an event of 1 and 3 become 3 and
        // 4.
        Willingness += stat.Willingness;
        Frustration += stat.Frustration;
        wText.text = this.Willingness.ToString();
        fText.text = this.Frustration.ToString();
    }
}
