/*
 * Rescales the GUITexture and GUIText components on this object and its children once at start,
 * mapping positions and sizes laid out for an 800 by 480 screen onto the current screen size.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
		// Width and height scale separately, so a 1600 by 960 screen gives factors of 2 and turns
		// an inset of (10, 20, 50, 30) into (20, 40, 100, 60).
		float wscale = Screen.width / 800f;
		float hscale = Screen.height / 480f;

		GUITexture[] textures = gameObject.GetComponentsInChildren<GUITexture>();
		foreach (GUITexture texture in textures) {
			float x = texture.pixelInset.x * wscale;
			float y = texture.pixelInset.y * hscale;
			float w = texture.pixelInset.width * wscale;
			float h = texture.pixelInset.height * hscale;
			texture.pixelInset = new Rect(x, y, w, h);
		}

		GUIText[] texts = gameObject.GetComponentsInChildren<GUIText>();
		foreach (GUIText text in texts) {
			float x = text.pixelOffset.x * wscale;
			float y = text.pixelOffset.y * hscale;
			text.pixelOffset = new Vector2(x, y);
			// Font size follows the width factor only and is floored, so size 15 at a factor of
			// 1.5 becomes 22.
			text.fontSize = Mathf.FloorToInt(text.fontSize * wscale);
		}

	
	}

}
