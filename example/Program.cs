/*
 * Main optionally sizes the screen, hands Scenes.Build to the engine as its scene builder, loads
 * level 1, and then passes each input line to Run until the game quits or input ends. Run acts on
 * the first word: it steps frames, prints the scene tree and state, sets a static field by
 * reflection, destroys or copies a named object, or sends any other word as a message inside one
 * frame.
 */
using System;
using System.Reflection;
using UnityEngine;

// Plays Unity's part: opens the menu (level 1), runs the frames and delivers the player's input,
// one command a line (see README). An optional first argument WIDTHxHEIGHT sets the screen.
public static class Program {

	public static void Main (string[] args) {
		if (args.Length > 0) {
			// For "1024x768" this gives "1024" and "768"; an argument without an x leaves one
			// part, and reading size[1] throws.
			string[] size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		// This must come before Load, which calls scenes to build the level.
		Engine.scenes = Scenes.Build;
		Engine.Load(1);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static void Run (string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "wait":
			// Seconds are multiplied by 60 and rounded: "wait 0.5" runs 30 frames of 1/60 s, and
			// "wait 0.01" rounds 0.6 up to one frame; the loop stops early once the game quits.
			for (int i = (int)Math.Round(float.Parse(words[1]) * 60f); i > 0 && !Engine.quit; i--) {
				Engine.Step(1f / 60f);
			}
			break;
		case "show":
			Show();
			break;
		case "set":
			FieldInfo field = typeof(GlobalInfo.MainGameInfo).GetField(words[1]);
			// Static fields take a null target; an enum value is parsed by its name and anything
			// else is converted from the text, so "3" on an int field stores 3. An unknown field
			// name leaves field null, and the call throws.
			field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, words[2]) : Convert.ChangeType(words[2], field.FieldType));
			break;
		case "destroy":
			UnityEngine.Object.Destroy(Scenes.Find(words[1]));
			break;
		case "spawn":
			GameObject prefab = Scenes.Find(words[1]);
			((GameObject)UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation)).SetActive(true);
			break;
		default:
			// Within a frame, the way NGUI delivers a click, a press (true/false) or a drag (two numbers).
			object[] args = new object[0];
			if (words.Length == 2) {
				args = new object[] { bool.Parse(words[1]) };
			} else if (words.Length == 3) {
				args = new object[] { new Vector2(float.Parse(words[1]), float.Parse(words[2])) };
			}
			int takers = 0;
			// The send runs inside Step after Update, as the input callback, and its count comes
			// back out through the closure.
			Engine.Step(1f / 60f, () => takers = Engine.Send(words[0], args));
			if (takers == 0) {
				Console.WriteLine("nothing in the scene takes " + words[0]);
			}
			break;
		}
	}

	static void Show () {
		foreach (GameObject root in Engine.roots) {
			Show(root, "");
		}
		foreach (FieldInfo field in typeof(GlobalInfo.MainGameInfo).GetFields()) {
			Console.Write(field.Name + "=" + field.GetValue(null) + " ");
		}
		Console.WriteLine();
		Console.WriteLine("MaxLevel=" + PlayerPrefs.GetInt("MaxLevel") + " volume=" + AudioListener.volume + " timeScale=" + Time.timeScale);
	}

	static void Show (GameObject g, string indent) {
		string line = indent + g.name + (g.activeSelf ? "" : " (inactive)");
		if (g.transform.localPosition.magnitude > 0f) {
			line += " pos " + g.transform.localPosition;
		}
		Quaternion rotation = g.transform.localRotation;
		if (rotation.x != 0f || rotation.y != 0f || rotation.z != 0f) {
			line += " rot " + rotation;
		}
		foreach (Component c in g.GetComponents<Component>()) {
			line += State(c);
		}
		Console.WriteLine(line);
		for (int i = 0; i < g.transform.childCount; i++) {
			Show(g.transform.GetChild(i).gameObject, indent + "  ");
		}
	}

	static string State (Component c) {
		if (c is Behaviour && !((Behaviour)c).enabled) {
			return " " + c.GetType().Name + " off";
		}
		switch (c) {
		case UILabel label: return " label \"" + label.text + "\"";
		case UISprite sprite: return " sprite " + sprite.spriteName;
		case UIButton button: return " button " + button.state;
		case UISlider slider: return " slider " + slider.value.ToString("0.###");
		case TweenAlpha alpha: return " alpha " + alpha.value.ToString("0.##");
		case Rigidbody body: return " force " + body.force + " scale " + body.transform.localScale;
		case AdmobGwangGo ad: return " jflag " + ad.jflag;
		case GUITexture texture: return " inset " + texture.pixelInset.x + "," + texture.pixelInset.y + " " + texture.pixelInset.width + "x" + texture.pixelInset.height;
		case GUIText text: return " offset " + text.pixelOffset.x + "," + text.pixelOffset.y + " font " + text.fontSize;
		}
		return "";
	}
}
