// Stand-in for the NGUI asset (widgets, button states, tweens): the members the game's scripts use.
// The tweens do their work on unscaled time, as NGUI's do, so they play while the game is paused.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIButtonColor : MonoBehaviour {
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state;
}

public class UIButton : UIButtonColor {
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;

	protected void Update () {
		factor = Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration);
		Sample(factor);
	}

	protected abstract void Sample (float factor);
}

// Moves the object's localPosition from "from" to "to".
public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample (float factor) {
		transform.localPosition = from + (to - from) * factor;
	}
}

// Fades the widget's alpha (value) from "from" to "to".
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	public float value = 1f;

	protected override void Sample (float factor) {
		value = from + (to - from) * factor;
	}
}
