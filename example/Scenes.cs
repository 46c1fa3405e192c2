/*
 * Build is the scene builder that Engine.Load calls: level 2 makes the camera rig, UI, stage
 * enemies, legacy GUI and prefabs, and any other level makes the menu. Every object comes from
 * Make and is later looked up by name through Find, which searches the whole tree depth-first.
 * Wire then fills a behaviour's empty GameObject fields from those names, so it runs only after
 * the objects it needs exist.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Builds each scene's objects in code, as the Unity scenes (not part of this code) hold them:
// level 2 is the game, levels 0 and 1 the menu.
public static class Scenes {

	public static void Build (int level) {
		// Any level other than 2, such as 0, 1 or an unknown number, builds the menu.
		if (level == 2) {
			Game();
		} else {
			Menu();
		}
	}

	static void Menu () {
		GameObject camera = MainCamera(null);
		camera.AddComponent<AudioSource>();
		camera.AddComponent<playAdbanerC>();

		GameObject root = Make("UI Root", null, true);
		MainMenuBehaviour menu = root.AddComponent<MainMenuBehaviour>();
		foreach (string name in new[] { "outline", "mainTitle", "missionTitle", "briefTitle" }) {
			Make(name, root, true);
		}
		GameObject menuPanel = Make("menu_panel", root, true);
		foreach (string name in new[] { "menu_playBut", "menu_musicBut", "menu_moreBut", "menu_exitBut", "menu_soundBut" }) {
			Make(name, menuPanel, true);
		}
		menu.sound = Find("menu_soundBut").AddComponent<UISprite>();
		menu.music = Find("menu_musicBut").AddComponent<UISprite>();

		// The mission and brief panels start inactive, so their contents stay out of the frame
		// loop and out of message delivery until shown.
		GameObject missionPanel = Make("mission_panel", root, false);
		foreach (string name in new[] { "mission_first", "mission_second", "mission_third", "mission_forth", "mission_fifth" }) {
			Make(name, missionPanel, true).AddComponent<UIButton>();
		}
		Make("mission_back", missionPanel, true);

		GameObject briefPanel = Make("brief_panel", root, false);
		menu.mission_brief = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			menu.mission_brief[i] = Make("brief_" + (i + 1), briefPanel, false);
		}
		Make("brief_back", briefPanel, true);
		Make("brief_begin", briefPanel, true);
		Make("exit_panel", root, false);
		// Wire runs last so that every named object already exists; a field with no object of its
		// name stays null.
		Wire(menu);
	}

	static void Game () {
		GameObject rig = Make("CameraRig", null, true);
		rig.transform.position = new Vector3(0f, 25.5f, 8f);
		CameraBehaviour cameraBehaviour = rig.AddComponent<CameraBehaviour>();
		// The camera is a child of the rig; the tag set in MainCamera lets Camera.main find it
		// there.
		cameraBehaviour.mainCamera = MainCamera(rig).transform;

		GameObject root = Make("UI Root", null, true);
		EventHandler events = root.AddComponent<EventHandler>();
		events.googleAnalytics = Make("GAv3", null, true).AddComponent<GoogleAnalyticsV3>();
		cameraBehaviour.myTouch = Make("touchController", root, true).AddComponent<TouchController>();
		foreach (string name in new[] { "sceneGUIHandler", "mouseController", "mainBase" }) {
			Make(name, root, true);
		}
		foreach (string name in new[] { "gameOverLabel", "exitSelectMenu", "levelClear", "levelFail", "comingSoon", "mission_1", "mission_2", "mission_3", "mission_4", "mission_5" }) {
			Make(name, root, false);
		}
		GameObject pauseMenu = Make("pauseMenu", root, false);
		foreach (string name in new[] { "pause_menu", "pause_reply", "pause_resume" }) {
			Make(name, pauseMenu, true);
		}
		Make("resumeBut", root, true).AddComponent<BoxCollider>();
		Make("exitBut", root, true).AddComponent<BoxCollider>();
		Make("gtaLabel", root, true).AddComponent<UILabel>();
		Make("gtgLabel", root, true).AddComponent<UILabel>();
		Make("enemyProgressBar", root, true).AddComponent<UISlider>();
		Make("mainPlayer", null, true).AddComponent<RadarSystem>();

		GameObject brief = Make("mission_brief", root, false);
		events.mission_brief_sprite = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			events.mission_brief_sprite[i] = Make("brief_sprite_" + (i + 1), brief, true);
		}

		// Each stage's enemies; the last two are its reinforcements, inactive until their wave.
		int[] enemies = { 5, 12, 14, 21, 19 };
		string[] stages = { "first", "second", "third", "forth", "fifth" };
		for (int s = 0; s < 5; s++) {
			GameObject origin = Make(stages[s] + "Stage_Origin", null, false);
			List<GameObject> reinforcement = new List<GameObject>();
			for (int e = 1; e <= enemies[s]; e++) {
				// Only the last two enemies of a stage start inactive. Stage 1 with 5 enemies
				// makes enemy1_1 to enemy1_3 active and enemy1_4 and enemy1_5 inactive, and the
				// inactive ones become its reinforcement list.
				GameObject enemy = Make("enemy" + (s + 1) + "_" + e, origin, e <= enemies[s] - 2);
				if (!enemy.activeSelf) {
					reinforcement.Add(enemy);
				}
			}
			// The handler field is found by name, such as firstStage_reinforcement, and must be
			// public, or GetField returns null and the call throws.
			typeof(EventHandler).GetField(stages[s] + "Stage_reinforcement").SetValue(events, reinforcement.ToArray());
		}
		Wire(events);

		// Legacy GUI laid out for 800x480.
		GameObject gui = Make("GUI", null, true);
		gui.AddComponent<GuiScale>();
		Make("GUITexture", gui, true).AddComponent<GUITexture>().pixelInset = new Rect(10f, 10f, 120f, 60f);
		GUIText text = Make("GUIText", gui, true).AddComponent<GUIText>();
		text.pixelOffset = new Vector2(400f, 240f);
		text.fontSize = 24;

		// Prefabs, kept under an inactive holder; "spawn Explosion" makes an active copy.
		GameObject prefabs = Make("Prefabs", null, false);
		// Explosion starts inactive so that it runs only as a spawned copy; Debris is active but
		// stays out of the frame loop because it sits under the inactive holder.
		ExplosionObject explosion = Make("Explosion", prefabs, false).AddComponent<ExplosionObject>();
		explosion.Prefab = Make("Debris", prefabs, true);
		explosion.Prefab.AddComponent<Rigidbody>();
		explosion.Num = 5;
		explosion.Force = new Vector3(100f, 100f, 100f);
		explosion.RandomScale = true;
		explosion.Sounds = new AudioClip[] { new AudioClip { name = "explosion" } };
	}

	static GameObject MainCamera (GameObject parent) {
		GameObject camera = Make("Main Camera", parent, true);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AdmobGwangGo>();
		return camera;
	}

	/// <summary>
	/// The constructor adds the object to the engine's roots; setting a parent moves it into that
	/// parent's children, appended in creation order, which is the order Find and Show walk.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.SetActive(active);
		return g;
	}

	// Sets each public GameObject field that is still empty to the scene object of the same name.
	static void Wire (MonoBehaviour behaviour) {
		foreach (FieldInfo field in behaviour.GetType().GetFields()) {
			// Only fields typed GameObject count, so array fields such as mission_brief are
			// untouched, and a field that is already set keeps its value.
			if (field.FieldType == typeof(GameObject) && field.GetValue(behaviour) == null) {
				field.SetValue(behaviour, Find(field.Name));
			}
		}
	}

	// The scene object of that name, active or not.
	public static GameObject Find (string name) {
		// Roots are searched in list order, each depth-first, and the first match wins; copies
		// made by spawn are named with "(Clone)", so a plain name keeps finding the prefab.
		foreach (GameObject root in Engine.roots) {
			GameObject found = Find(root, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	static GameObject Find (GameObject g, string name) {
		if (g.name == name) {
			return g;
		}
		for (int i = 0; i < g.transform.childCount; i++) {
			GameObject found = Find(g.transform.GetChild(i).gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
