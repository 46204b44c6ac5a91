// Each test drives the game as the host program does: its scenes, frames, clicks and keys.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts by booting the engine afresh, which clears PlayerPrefs, input and the frame
/// count, so no test depends on another's state.
/// </summary>
public class GameTests {
	/// <summary>
	/// Output is captured only while the lines run, and the console is put back in finally even
	/// when an action throws.
	/// </summary>
	static string Play(params string[] lines) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			foreach (string line in lines) {
				Program.Do(line);
			}
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Active or not, unlike GameObject.Find.
	static GameObject Named(string name) { return Engine.objects.First(go => go.name == name); }

	/// <summary>
	/// Gives null when the object has no component of that type.
	/// </summary>
	static T Get<T>(string name) where T : Component { return Named(name).GetComponent<T>(); }

	// The menu scene is loaded; its scripts start with the next frame.
	static void Menu() {
		Scenes.Boot();
		// After 90 frames the loading scene is still on; the 91st loads the menu at its end, so no
		// menu script has started yet.
		Play("frames 91");
	}

	// The game scene has run its first frame: the level is set up and its dinos not yet started.
	static void Level(int number) {
		// LevelNo is static and survives scene loads, so it is set before booting.
		MenuManager.LevelNo = number;
		Scenes.Boot();
		// The load waits for the end of the first frame; the second frame runs the game scene's
		// Start and Update.
		Application.LoadLevel(2);
		Play("frames 2");
	}

	/// <summary>
	/// Player is listed so that tests can check the player is hidden while a menu screen shows.
	/// </summary>
	static readonly string[] GameScreens = { "GamePlay", "Pause", "GameOver", "LevelComplet", "Player" };

	/// <summary>
	/// Keeps the order of the names given, so the result can be compared with an array in that
	/// order.
	/// </summary>
	static string[] Shown(params string[] names) { return names.Where(name => Named(name).activeSelf).ToArray(); }

	[Fact]
	public void LoadingScreenLogsAndLoadsMenuAfterOneAndAHalfSeconds() {
		Scenes.Boot();
		// Ninety frames are not enough; the next frame loads the menu, as a scene change waits for
		// the end of a frame.
		Assert.Contains("analytics: screen Loading Screen", Play("frames 90"));
		Assert.Equal("Loading", Application.loadedLevelName);
		Play("frames 1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuPanelsOpenOneAtATimeAndYesQuits() {
		string[] panels = { "Menu", "Setting", "Escape", "LevelS" };
		Menu();
		// This first frame runs the menu scripts' Start.
		Play("frames 1");
		Assert.Equal(new[] { "Menu" }, Shown(panels));
		Play("click MenuManager Play", "frames 1");
		Assert.Equal(new[] { "LevelS" }, Shown(panels));
		Play("click MenuManager Settings", "frames 1");
		Assert.Equal(new[] { "Setting" }, Shown(panels));
		Play("click MenuManager Back", "frames 1");
		Assert.Equal(new[] { "LevelS" }, Shown(panels));
		// A key counts for the next frame only.
		Play("key Escape", "frames 1");
		Assert.Equal(new[] { "Escape" }, Shown(panels));
		Assert.True(Get<AudioSource>("MenuManager").mute);
		Play("click MenuManager No", "frames 1");
		Assert.Equal(new[] { "LevelS" }, Shown(panels));
		Play("click MenuManager Back", "frames 1");
		Assert.Equal(new[] { "Menu" }, Shown(panels));
		// Yes quits during the click itself, with no frame needed.
		Assert.Contains("quit", Play("click MenuManager Yes"));
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData(null, "True")]
	[InlineData("maybe", "True")]
	[InlineData("False", "False")]
	public void StoredSoundAndMusicBecomeTrueOrFalseAtStart(string stored, string expected) {
		Menu();
		// With null nothing is stored, and Boot has cleared PlayerPrefs, so GetString gives "".
		if (stored != null) {
			PlayerPrefs.SetString("SoundOn", stored);
			PlayerPrefs.SetString("MusicOn", stored);
		}
		Play("frames 1");
		Assert.Equal(expected, PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(expected, PlayerPrefs.GetString("MusicOn"));
	}

	[Fact]
	public void SoundAndMusicToggleTheirLabelsAndMusicMutes() {
		Menu();
		UILabel sound = Get<UILabel>("SoundsLabel");
		UILabel music = Get<UILabel>("MusicLabel");
		Play("frames 1");
		Assert.Equal(("Sound On", Color.green, "Music On", Color.green), (sound.text, sound.color, music.text, music.color));
		Assert.False(Get<AudioSource>("MenuManager").mute);
		Play("click MenuManager SoundOnOff", "click MenuManager MusicOnOff", "frames 1");
		Assert.Equal(("Sound Off", Color.black, "Music Off", Color.black), (sound.text, sound.color, music.text, music.color));
		Assert.True(Get<AudioSource>("MenuManager").mute);
		Play("click MenuManager SoundOnOff", "click MenuManager MusicOnOff", "frames 1");
		Assert.Equal(("Sound On", "Music On"), (sound.text, music.text));
		Assert.False(Get<AudioSource>("MenuManager").mute);
	}

	[Fact]
	public void LevelButtonsShowWithTheirLockHiddenOnlyOnceUnlocked() {
		Menu();
		// Odd levels are unlocked; from 2 to 9 each shows its button when unlocked and its lock
		// otherwise.
		foreach (int level in new[] { 3, 5, 7, 9 }) {
			PlayerPrefs.SetInt("L" + level, 1);
		}
		Play("frames 1");
		for (int level = 2; level <= 9; level++) {
			Assert.Equal(level % 2 == 1, Named("L" + level).activeSelf);
			Assert.Equal(level % 2 == 0, Named("Lock" + level).activeSelf);
		}
	}

	[Theory]
	[InlineData("LevelOne", 1)]
	[InlineData("LevelTwo", 2)]
	[InlineData("LevelThree", 3)]
	[InlineData("LevelFour", 4)]
	[InlineData("LevelFive", 5)]
	[InlineData("LevelSix", 6)]
	[InlineData("LevelSeven", 7)]
	[InlineData("LevelEight", 8)]
	[InlineData("LevelNine", 9)]
	public void LevelButtonSetsTheLevelShowsTheSplashAndLoadsTheGame(string button, int level) {
		Menu();
		Play("frames 1");
		GameObject splash = Named("LoadingSplash");
		Assert.False(splash.activeSelf);
		// The splash is held from before the load, so its activeSelf can still be read after the
		// menu's objects are dropped.
		Play("click MenuManager " + button, "frames 1");
		Assert.True(splash.activeSelf);
		Assert.Equal(level, MenuManager.LevelNo);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void StoreRateAndRateUsOpenTheirAddresses() {
		Menu();
		Play("frames 1");
		string opened = Play("click MenuManager Store", "click MenuManager Rate");
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Example+Studio", opened);
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.examplestudio.app", opened);
		// Level boots afresh and enters the game scene, where GameMaster takes the RateUs click.
		Level(1);
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=com.example.hunting.game", Play("click GameMaster RateUs"));
	}

	[Fact]
	public void MenuCameraTurnsAndMenuDinosRoamFarAndAttackNear() {
		Menu();
		Vector3 start = Named("Dino2").transform.position;
		Play("frames 60");
		Vector3 forward = Named("MenuCamera").transform.forward;
		// Atan2 of the forward's x and z gives the turn about y; after 60 frames it is 3.5
		// degrees, checked to two places.
		Assert.Equal(3.5, Math.Atan2(forward.x, forward.z) * 180 / Math.PI, 2);
		MenuDinoAi far = Get<MenuDinoAi>("Dino2");
		Vector3 waypoint = far.targetPosition.transform.position;
		Assert.Equal(("walk", 2f), (Get<Animation>("Dino2").playing, Get<NavMeshAgent>("Dino2").speed));
		// Dino2 has closed more than one unit on its waypoint.
		Assert.True(Vector3.Distance(start, waypoint) - Vector3.Distance(far.transform.position, waypoint) > 1);
		Assert.Equal(("swing1", 0f), (Get<Animation>("Dino1").playing, Get<NavMeshAgent>("Dino1").speed));
		// Moved near the origin, the two dinos switch to attack animations on the next frame.
		Play("move Dino2 5 0 5", "move Dino4 0 0 5", "frames 1");
		Assert.Equal(("bite", "swing"), (Get<Animation>("Dino2").playing, Get<Animation>("Dino4").playing));
		Assert.Equal(0f, Get<NavMeshAgent>("Dino2").speed);
	}

	[Theory]
	[InlineData(0, 4)]
	[InlineData(1, 3)]
	[InlineData(2, 5)]
	[InlineData(3, 7)]
	[InlineData(4, 8)]
	[InlineData(5, 9)]
	[InlineData(6, 11)]
	[InlineData(7, 12)]
	[InlineData(8, 13)]
	[InlineData(9, 15)]
	public void LevelSpawnsItsElephantsAndTheLabelCountsThem(int level, int count) {
		Level(level);
		// Enemies are counted among active objects only; level 0 spawns 4 and level 9 spawns 15.
		Assert.Equal(count, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Equal(count.ToString(), Get<UILabel>("DinoLabel").text);
	}

	[Fact]
	public void DinoFarFromThePlayerWalksToItsWaypointAndEatsThere() {
		Level(1);
		Play("frames 1");
		// Instantiate names every clone with "(Clone)", so this is the first elephant found.
		DinoAi dino = Get<DinoAi>("Elephant(Clone)");
		// Off its waypoint, which may be the spawn point it stands on.
		dino.transform.position = dino.targetPosition.transform.position + new Vector3(0, 0, 10);
		Play("frames 1");
		Assert.Equal(("walk", 3f), (dino.gameObject.GetComponent<Animation>().playing, dino.gameObject.GetComponent<NavMeshAgent>().speed));
		Assert.Equal(dino.targetPosition.transform.position, dino.gameObject.GetComponent<NavMeshAgent>().destination);
		dino.transform.position = dino.targetPosition.transform.position;
		Play("frames 1");
		Assert.Equal(("idleEat", 0f), (dino.gameObject.GetComponent<Animation>().playing, dino.gameObject.GetComponent<NavMeshAgent>().speed));
	}

	[Fact]
	public void DinoNearThePlayerHitsOnceDelayPassedSpillsBloodAndHoldsOffWhilePaused() {
		Level(1);
		UISlider health = Get<UISlider>("health");
		// The attack animation is on after 126 frames but health is still full; the hit lands on
		// the next frame.
		Play("move Elephant(Clone) 0 0 5", "frames 126");
		Assert.Equal("TuskComboAttack", Get<Animation>("Elephant(Clone)").playing);
		Assert.Equal(1f, health.value);
		Play("frames 1");
		// One hit takes 0.1 of the slider.
		Assert.Equal(0.9, health.value, 4);
		GameObject blood = Named("Blood(Clone)");
		// The blood is still there after 31 more frames and gone after two more.
		Play("frames 31");
		Assert.True(blood);
		Play("frames 2");
		Assert.False(blood);
		// While paused, 200 frames pass with no hit; the next one comes in the first frame after
		// resuming.
		Play("click GameMaster Pause", "frames 200");
		Assert.Equal(0.9, health.value, 4);
		Play("click GameMaster Resume", "frames 1");
		Assert.Equal(0.8, health.value, 4);
	}

	[Theory]
	[InlineData("True", "Attack")]
	[InlineData("False", null)]
	public void WoundedDinoChasesThenAttacksWithSoundOnlyWhenOn(string sound, string played) {
		Level(1);
		PlayerPrefs.SetString("SoundOn", sound);
		DinoAi dino = Get<DinoAi>("Elephant(Clone)");
		float before = dino.transform.position.magnitude;
		// Set converts "3" for the BulletHit field; the wounded dino runs at 5.5 and gets nearer
		// the player, who stands at the origin.
		Play("set Elephant(Clone) BulletHit 3", "frames 1");
		Assert.Equal(("run", 5.5f), (dino.gameObject.GetComponent<Animation>().playing, dino.gameObject.GetComponent<NavMeshAgent>().speed));
		Assert.True(dino.transform.position.magnitude < before);
		Play("set Elephant(Clone) BulletHit 2", "move Elephant(Clone) 0 0 5", "frames 1");
		Assert.Equal("tuskAttackR", dino.gameObject.GetComponent<Animation>().playing);
		Play("frames 126");
		Assert.True(Get<UISlider>("health").value < 1);
		AudioSource audio = dino.gameObject.GetComponent<AudioSource>();
		// The clip is named "Attack" by the game scene; with sound off none is played and oneShots
		// stays 0.
		Assert.Equal((played, played == null ? 0 : 1), (audio.lastPlayed?.name, audio.oneShots));
	}

	[Fact]
	public void DinoDiesAtFourHitsAndIsRemovedAboutTwoSecondsLater() {
		Level(1);
		DinoAi dino = Get<DinoAi>("Elephant(Clone)");
		// Set directly, with no host line, before any frame runs.
		dino.BulletHit = 4;
		// After 119 frames the dino plays death and has not yet been removed; four more frames
		// remove it, and level 1's label drops from 3 to 2.
		Play("frames 119");
		Assert.Equal(("death", 0f), (dino.gameObject.GetComponent<Animation>().playing, dino.gameObject.GetComponent<NavMeshAgent>().speed));
		Assert.True(dino);
		Play("frames 4");
		Assert.False(dino);
		Assert.Equal("2", Get<UILabel>("DinoLabel").text);
	}

	[Fact]
	public void GameIsOverUnderOneTenthHealthAndRestartReloadsTheLevel() {
		Level(1);
		GameMaster master = Get<GameMaster>("GameMaster");
		// A health of 0.1 is not yet game over; 0.09 is.
		Play("set health value 0.1", "frames 1");
		Assert.False(master.isGamOver);
		Play("set health value 0.09", "frames 1");
		Assert.True(master.isGamOver);
		Assert.Equal(new[] { "GameOver" }, Shown(GameScreens));
		Play("click GameMaster Restart", "frames 1");
		// The old GameMaster was dropped with its scene and tests false; the reloaded scene has a
		// fresh one.
		Assert.False(master);
		Assert.False(Get<GameMaster>("GameMaster").isGamOver);
		Assert.Equal((2, 1f), (Application.loadedLevel, Get<UISlider>("health").value));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	public void LevelCompletesWithNoEnemyLeftUnlocksTheNextAndNextLevelAdvances(int level) {
		Level(level);
		GameMaster master = Get<GameMaster>("GameMaster");
		// Set reaches every active object of that name, so all of the level's elephants get four
		// hits.
		Play("set Elephant(Clone) BulletHit 4", "frames 125");
		Assert.True(master.isComplet);
		Assert.Equal(new[] { "LevelComplet" }, Shown(GameScreens));
		for (int next = 2; next <= 9; next++) {
			// Only the next level is unlocked; for level 9 there is none, so all read 0.
			Assert.Equal(next == level + 1 ? 1 : 0, PlayerPrefs.GetInt("L" + next));
		}
		Play("click GameMaster NextLevel", "frames 1");
		// LevelNo stops at 9, and only at level 9 is the scene not reloaded, so that GameMaster
		// stays alive.
		Assert.Equal(Math.Min(level + 1, 9), MenuManager.LevelNo);
		Assert.Equal(level == 9, (bool)master);
	}

	[Fact]
	public void PauseResumeAndMenu() {
		Level(1);
		PlayerPrefs.SetString("MusicOn", "True");
		// Player and CF-FPP hide with the pause screen and show again on resume.
		string[] screens = { "GamePlay", "Pause", "CF-FPP", "Player" };
		Play("click GameMaster Pause", "frames 1");
		Assert.Equal(new[] { "Pause" }, Shown(screens));
		Assert.True(Get<AudioSource>("GameMaster").mute);
		Play("click GameMaster Resume", "frames 1");
		Assert.Equal(new[] { "GamePlay", "CF-FPP", "Player" }, Shown(screens));
		Assert.False(Get<AudioSource>("GameMaster").mute);
		Play("click GameMaster Menu", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Fire3TogglesAimAndTheCameraEasesTowardLookAndBackTowardCam() {
		Level(1);
		Transform camera = Named("MainCamera").transform;
		Transform look = Named("Look").transform;
		Transform cam = Named("Cam").transform;
		float gap = Vector3.Distance(cam.position, look.position);
		Play("button Fire3", "frames 1");
		Assert.True(Get<CameraFollow>("MainCamera").aim);
		// After one frame with aim on, 5/6 of the gap from Cam to Look remains between the camera
		// and Look.
		Assert.Equal(gap * 5 / 6, Vector3.Distance(camera.position, look.position), 3);
		Play("frames 60");
		Assert.True(Vector3.Distance(camera.position, look.position) < 0.01f);
		// The camera turns as well as moves, until its forward matches Look's.
		Assert.True(Vector3.Distance(camera.forward, look.forward) < 0.01f);
		Play("button Fire3", "frames 60");
		Assert.False(Get<CameraFollow>("MainCamera").aim);
		Assert.True(Vector3.Distance(camera.position, cam.position) < 0.01f);
		Assert.True(Vector3.Distance(camera.forward, cam.forward) < 0.01f);
	}

	[Fact]
	public void StagWalksRunsFromThePlayerHornAttacksUntilItsBudgetRunsOutAndStopsWhenDead() {
		Level(1);
		// Two more frames let the stag start and pick its waypoint.
		Play("frames 2");
		DesertStag stag = Get<DesertStag>("Stag");
		Animation animation = stag.gameObject.GetComponent<Animation>();
		NavMeshAgent agent = stag.gameObject.GetComponent<NavMeshAgent>();
		Assert.Equal(("walk", 2f), (animation.playing, agent.speed));
		Assert.Equal(stag.targetPosition.transform.position, agent.destination);
		Transform player = Named("Player").transform;
		// With the player 20 units away, the stag runs at 7.
		player.position = stag.transform.position + new Vector3(0, 0, -20);
		Play("frames 1");
		Assert.Equal(("run", 7f), (animation.playing, agent.speed));
		player.position = stag.transform.position + new Vector3(0, 0, -3);
		// Within 3 units it attacks with its horns and stops, then runs again a frame later.
		Play("frames 16");
		Assert.Equal(("hornAttack1", 0f), (animation.playing, agent.speed));
		Play("frames 1");
		Assert.Equal(("run", 7f), (animation.playing, agent.speed));
		// "true" converts to the bool field Death; after one frame the dead stag stays put with
		// speed 0.
		Play("set Stag Death true", "frames 1");
		Vector3 still = stag.transform.position;
		Play("frames 10");
		Assert.Equal((0f, still), (agent.speed, stag.transform.position));
	}

	[Fact]
	public void BodyIsRemovedAfterFifteenSecondsAndWaypointsDrawRedSpheres() {
		Level(1);
		GameObject body = Named("Body");
		// With Level's two frames, 898 bring the run to 900 frames, 15 s at 60 a second; the body
		// is still there and goes within three more.
		Play("frames 898");
		Assert.True(body);
		Play("frames 3");
		Assert.False(body);
		// The first waypoint, Target1, stands at x = 10 - 80 = -70 and z = 30, and draws a red
		// sphere of radius 1.
		Assert.Contains("gizmo: sphere at (-70.00, 0.00, 30.00) radius 1 RGBA(1.000, 0.000, 0.000, 1.000)", Play("gizmos"));
	}
}
