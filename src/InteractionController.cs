/*
 * While the day is in a planning stage, it raycasts under the mouse each frame and swaps the
 * cursor over objects tagged Interactable. It forwards left clicks to their Interactable
 * component, and does nothing during Morning or Evening.
 */
using UnityEngine;

public class InteractionController : MonoBehaviour {
	
	public Texture2D CursorTex;
	
	private GameObject currentTarget;
	
	private Renderer spriteRenderer;

    private BearRoutineManager manager;

	void Awake() {
        manager = FindObjectOfType<BearRoutineManager>();
	}
	
	void Update() {
        // Returning here leaves the cursor as it was last set.
        if (manager.CurrentStage == Stage.Morning || manager.CurrentStage == Stage.Evening)
            return;

		// A zero-length ray acts as a point test at the cursor.
		var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0f);
		if (hit.collider != null && hit.collider.tag == "Interactable") {
            Cursor.SetCursor(CursorTex, Vector2.zero, CursorMode.ForceSoftware);

			if (Input.GetMouseButtonDown(0)) {
				Interactable selectableObject = hit.collider.gameObject.GetComponent<Interactable>();
				if (selectableObject != null) {
					selectableObject.Click();
				}
			}
        }
        else {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
        }			
	}
}
