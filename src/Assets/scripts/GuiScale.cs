using UnityEngine;

public class GuiScale : MonoBehaviour
{
	private int idx;
	int fsize;
	// Use this for initialization
	void Start () {
	
		float wscale = Screen.width / 800f;
		float hscale = Screen.height / 480f;

		GUITexture[] children = gameObject.GetComponentsInChildren<GUITexture>();
		foreach (GUITexture m_child in children) {
			float x = m_child.pixelInset.x * wscale;
			float y = m_child.pixelInset.y * hscale;
			float w = m_child.pixelInset.width * wscale;
			float h = m_child.pixelInset.height * hscale;
			m_child.pixelInset = new Rect(x, y, w, h);
		}

		GUIText[] children1 = gameObject.GetComponentsInChildren<GUIText>();
		foreach (GUIText m_child in children1) {
			float x = m_child.pixelOffset.x * wscale;
			float y = m_child.pixelOffset.y * hscale;
			m_child.pixelOffset = new Vector2(x, y);
			fsize = Mathf.FloorToInt(m_child.fontSize * wscale);
			m_child.fontSize = fsize;
		}

	
	}

}
