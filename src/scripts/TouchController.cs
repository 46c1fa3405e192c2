using UnityEngine;

// The touch stick: NGUI sends OnPress and OnDrag to its object.
public class TouchController : MonoBehaviour {

	public float radius = 100f;

	private Vector2 drag;

	void OnPress (bool isPressed) {
		if (!isPressed) {
			drag = new Vector2(0f, 0f);
		}
	}

	void OnDrag (Vector2 delta) {
		drag = new Vector2(drag.x + delta.x, drag.y + delta.y);
	}

	public float GetAxis (string axisName) {
		if (axisName == "Horizontal") {
			return Mathf.Clamp(drag.x / radius, -1f, 1f);
		}
		if (axisName == "Vertical") {
			return Mathf.Clamp(drag.y / radius, -1f, 1f);
		}
		return 0f;
	}
}
