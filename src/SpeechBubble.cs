/*
 * Shows a message in a bubble image and text, then hides both five seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour {

    Text text;
    Image img;

    void Awake() {
        text = GetComponentInChildren<Text>();
        img = GetComponent<Image>();
    }

	// Use this for initialization
	void Start () {
        // The bubble stays hidden until the first ShowText.
        img.enabled = false;
        text.enabled = false;
	}
	
    public void ShowText(string message) {
        // Cancels any pending hide so the new message gets its full five seconds.
        StopAllCoroutines();
        StartCoroutine(HideText());

        text.text = message;
        img.enabled = true;
        text.enabled = true;
    }

    IEnumerator HideText() {
        yield return new WaitForSeconds(5f);

        img.enabled = false;
        text.enabled = false;
    }
}
