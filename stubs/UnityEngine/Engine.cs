// Stand-in for the Unity 4 player loop. Engine is no Unity member: a host builds each scene through
// Engine.scenes and calls Engine.Step once a frame; the rest (Time, coroutines, yields) are Unity's names.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine {
		public static List<GameObject> roots = new List<GameObject>();
		public static System.Action<int> scenes;
		public static bool quit;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static int frame;
		internal static int levelToLoad = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Replaces the scene by level n, which the host builds.
		public static void Load (int level) {
			foreach (GameObject root in roots.ToArray()) root.MarkDestroyed();
			roots.Clear();
			coroutines.Clear();
			destroys.Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
			scenes(level);
		}

		// One frame, in Unity's order: Start, Update, the player's input (as NGUI delivers it from its own Update),
		// coroutines, destruction, end of frame, level load.
		public static void Step (float seconds, System.Action input = null) {
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b) Call(b, "Update");
			if (input != null) input();
			foreach (Coroutine c in coroutines.ToArray())
				if (!(c.wait is WaitForEndOfFrame) && c.frame < frame && (!(c.wait is WaitForSeconds) || Time.time >= c.due)) c.Resume();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (Time.time >= d.Value) {
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (c.wait is WaitForEndOfFrame) c.Resume();
			if (levelToLoad >= 0) Load(levelToLoad);
		}

		// Calls method name on every enabled behaviour of an active object that has it with that many parameters.
		public static int Send (string name, params object[] args) {
			int count = 0;
			foreach (MonoBehaviour b in Behaviours()) {
				MethodInfo m = Method(b, name);
				if (m != null && m.GetParameters().Length == args.Length) {
					m.Invoke(b, args);
					count++;
				}
			}
			return count;
		}

		static void Call (MonoBehaviour b, string name) {
			MethodInfo m = Method(b, name);
			if (m != null) m.Invoke(b, null);
		}

		static MethodInfo Method (MonoBehaviour b, string name) {
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
				foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
					if (b.enabled) found.Add(b);
			return found;
		}

		static void DestroyNow (Object obj) {
			GameObject g = obj as GameObject;
			if (g == null) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
				return;
			}
			if (g.transform.parent == null) roots.Remove(g);
			else g.transform.parent.children.Remove(g.transform);
			g.MarkDestroyed();
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float due;

		// Runs the body up to its next yield; a destroyed behaviour's coroutine stops.
		internal void Resume () {
			if (owner && routine.MoveNext()) {
				wait = routine.Current;
				frame = Engine.frame;
				if (wait is WaitForSeconds) due = Time.time + ((WaitForSeconds)wait).seconds;
			} else {
				Engine.coroutines.Remove(this);
			}
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}
