// Stand-in for the Unity 4 modules the game touches (scene loading, saves, screen, camera, audio, legacy GUI,
// physics, log). Effects that a real device would show (opening a URL, quitting, loading, playing a clip) are printed.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application {
		public static int loadedLevel { get; internal set; }

		// Unity loads the level at the end of the frame.
		public static void LoadLevel (int index) {
			Debug.Log("LoadLevel " + index);
			Engine.levelToLoad = index;
		}

		public static void Quit () {
			Debug.Log("Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	// Kept, as Unity keeps them, from one run to the next: one "key=value" line each in a file beside the program.
	public static class PlayerPrefs {
		static string path = System.IO.Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Ints () {
			if (ints == null) {
				ints = new Dictionary<string, int>();
				if (System.IO.File.Exists(path))
					foreach (string line in System.IO.File.ReadAllLines(path)) {
						string[] pair = line.Split('=');
						ints[pair[0]] = int.Parse(pair[1]);
					}
			}
			return ints;
		}

		public static int GetInt (string key) {
			int value;
			return Ints().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Ints()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in ints)
				lines.Add(pair.Key + "=" + pair.Value);
			System.IO.File.WriteAllLines(path, lines);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine(message);
		}
	}

	public class Camera : Behaviour {
		// The active camera whose object is tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject root in Engine.roots)
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
						if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log("PlayClipAtPoint " + clip.name + " at " + position);
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class GUIText : Behaviour {
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class BoxCollider : Component {
		public bool enabled = true;
	}

	public class Rigidbody : Component {
		// The sum of the forces added, kept so that a host can show it.
		public Vector3 force;

		public void AddForce (Vector3 f) {
			force = force + f;
		}
	}
}
