// The three scenes that the scripts expect, built in code as the Unity editor's scene files would
// hold them: only the objects and the Inspector wiring that the scripts look up or sit on. No art.
using UnityEngine;

public static class Scenes {
	public static void Boot() { Engine.Boot(new[] { "Loading", "Menu", "Game" }, Build); }

	static void Build(string level) {
		if (level == "Loading") {
			new GameObject("Loading").AddComponent<LoadingSc>();
		}
		else if (level == "Menu") {
			Menu();
		}
		else {
			Game();
		}
	}

	static GameObject Place(string name, float x, float z) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static void Menu() {
		GameObject manager = new GameObject("MenuManager");
		MenuManager menu = manager.AddComponent<MenuManager>();
		manager.AddComponent<AudioSource>();
		foreach (string panel in new[] { "Menu", "Setting", "Escape", "LevelS" }) {
			new GameObject(panel);
		}
		for (int i = 1; i <= 9; i++) {
			new GameObject("L" + i);
		}
		for (int i = 2; i <= 9; i++) {
			new GameObject("Lock" + i);
		}
		menu.SoundsLabel = new GameObject("SoundsLabel").AddComponent<UILabel>();
		menu.MusicLabel = new GameObject("MusicLabel").AddComponent<UILabel>();
		menu.LoadingSplash = new GameObject("LoadingSplash");
		Place("MenuCamera", 0, 0).AddComponent<MenuCamera>();
		// The waypoints lie on a line at least 40 units from the camera.
		for (int i = 1; i <= 6; i++) {
			Place("Target" + i, 10 * i, 40);
		}
		MenuDino("Dino1", 10, 0);
		MenuDino("Dino2", 60, 60);
		MenuDino("Dino4", 0, 80);
	}

	static void MenuDino(string name, float x, float z) {
		GameObject dino = Place(name, x, z);
		dino.AddComponent<MenuDinoAi>();
		dino.AddComponent<NavMeshAgent>();
		dino.AddComponent<Animation>();
	}

	static void Game() {
		GameObject elephant = new GameObject("Elephant") { tag = "Enemy" };
		elephant.AddComponent<DinoAi>().Attacksound = new AudioClip { name = "Attack" };
		elephant.AddComponent<NavMeshAgent>();
		elephant.AddComponent<Animation>();
		elephant.AddComponent<AudioSource>();
		Resources.Register(elephant);
		GameObject blood = new GameObject("Blood");
		blood.AddComponent<BloodDestroy>();
		Resources.Register(blood);

		GameObject master = new GameObject("GameMaster");
		master.AddComponent<GameMaster>().dinoLabel = new GameObject("DinoLabel").AddComponent<UILabel>();
		master.AddComponent<AudioSource>();
		foreach (string screen in new[] { "GamePlay", "Pause", "GameOver", "LevelComplet", "CF-FPP" }) {
			new GameObject(screen);
		}
		Place("Player", 0, 0).tag = "Player";
		new GameObject("health").AddComponent<UISlider>().value = 1;
		new GameObject("Blood_Main");
		// The spawn points and dino waypoints lie on a line 30 units from the player.
		for (int i = 1; i <= 15; i++) {
			Place("Target" + i, 10 * i - 80, 30).AddComponent<DrawGizmozz>();
		}
		Place("MainCamera", 0, -4).AddComponent<CameraFollow>();
		Place("Cam", 0, -4);
		Place("Quad", 0, 0);
		Place("Look", 0.5f, -2).transform.rotation = Quaternion.Euler(new Vector3(0, 10, 0));
		GameObject stag = Place("Stag", 65, 85);
		stag.AddComponent<DesertStag>();
		stag.AddComponent<NavMeshAgent>();
		stag.AddComponent<Animation>();
		for (int i = 1; i <= 5; i++) {
			Place("DTarget" + i, 10 * i + 40, 80);
		}
		Place("Body", 5, 5).AddComponent<RemoveBody>();
	}
}
