// The three scenes that the scripts load, built from the real scripts and wired as the scene files
// would wire them.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Register maps the scene names to builders, and Engine.Load calls one
/// after clearing the object list, so every load makes fresh objects and components.
/// </summary>
public static class Scenes {
	public static void Register () {
		Engine.scenes["NewMainMenu"] = MainMenu;
		Engine.scenes["LevelSelection"] = LevelSelection;
		Engine.scenes["GamePlay"] = GamePlay;
	}

	static GameObject New (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject o = new GameObject (name);
		// A null parent leaves the object at the root; an inactive parent hides this object as
		// well, because activeInHierarchy walks up through the parents.
		o.transform.parent = parent ? parent.transform : null;
		o.SetActive (active);
		o.tag = tag;
		return o;
	}

	static GameObject At (GameObject o, float x, float y, float z) {
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static AudioSource Sound (GameObject o) {
		return o.AddComponent<AudioSource> ();
	}

	static GameObject Tap (string name, string tag, Action<Button> handler, GameObject parent = null, bool active = true) {
		GameObject o = New (name, parent, active, tag);
		Button button = o.AddComponent<Button> ();
		// The lambda hands the tapped button to the handler, so one handler can serve many buttons
		// and tell which one fired.
		button.onClick = () => handler (button);
		return o;
	}

	static void MainMenu () {
		MainMenuScript menu = New ("MainMenu").AddComponent<MainMenuScript> ();
		menu.listner = New ("Listener");
		menu.click = New ("Click");
		menu.btnClick = Sound (menu.click);
		menu.MainMenuSoundObj = New ("MenuMusic");
		menu.MainMenuSound = Sound (menu.MainMenuSoundObj);
		// The layer starts hidden, so its Yes and No children are inactive and "tap Yes" finds
		// nothing until the layer is shown.
		menu.exitLayer = New ("ExitLayer", active: false);
		menu.Play = Tap ("Play", "Play", menu.MenuButtonHandler);
		menu.MoreApps = Tap ("MoreApps", "MoreApps", menu.MenuButtonHandler);
		menu.Rateus = Tap ("RateUs", "RateUs", menu.MenuButtonHandler);
		Tap ("Sound", "Sound", menu.MenuButtonHandler);
		Tap ("SoundOff", "SoundOff", menu.MenuButtonHandler);
		Tap ("Yes", "Yes", menu.MenuButtonHandler, menu.exitLayer);
		Tap ("No", "No", menu.MenuButtonHandler, menu.exitLayer);
	}

	static void LevelSelection () {
		LevelController levels = New ("LevelController").AddComponent<LevelController> ();
		LevelSelectCanvasInput input = New ("Canvas").AddComponent<LevelSelectCanvasInput> ();
		levels.Level = New ("Level");
		for (int i = 1; i <= 10; i++) {
			// Each level button is tagged with its number, so "tap 3" reaches Level3; a Lock
			// object sits under each button, and all the buttons sit under Level.
			New ("Lock" + i, Tap ("Level" + i, i.ToString (), input.LevelsSelectionHandler, levels.Level));
			// The loop index names the fields Objective1 to Objective10, so LevelSelectCanvasInput
			// must declare public fields with exactly those names.
			typeof (LevelSelectCanvasInput).GetField ("Objective" + i).SetValue (input, New ("Objective" + i, active: false));
		}
		input.listner = New ("Listener");
		input.btnClick = New ("Click");
		input.click = Sound (input.btnClick);
		input.levelSelectionBgSoundObj = New ("Music");
		// One AudioSource fills both fields, so either name reaches the same music.
		input.levelSelectionBgSound = input.bgSound = Sound (input.levelSelectionBgSoundObj);
		input.loading = New ("Loading", active: false);
		input.LockedMessage = New ("LockedMessage", active: false);
		// The service buttons take the tags after the ten level numbers, Back 11, Next 12 and OK
		// 13, so they all go through the one handler; OK lives inside LockedMessage and can only
		// be tapped while that message shows.
		Tap ("OK", "13", input.LevelsSelectionHandler, input.LockedMessage);
		// Next starts hidden, so "tap 12" finds no button until a script shows it.
		input.next = Tap ("Next", "12", input.LevelsSelectionHandler, active: false);
		Tap ("Back", "11", input.LevelsSelectionHandler);
	}

	static void GamePlay () {
		// A 100 by 1 by 100 box centred half a unit down has its top face at y = 0, the same
		// height the character controller uses as its floor.
		GameObject ground = At (New ("Ground"), 0, -0.5f, 0);
		ground.AddComponent<BoxCollider> ();
		ground.transform.localScale = new Vector3 (100, 1, 100);

		GameObject stick = At (New ("JoyStick"), 100, 100, 0);
		// The stick's centre is screen point (100, 100) with radius 50, so "drag 100 110" is an
		// offset of 0.2 upward and "drag 100 150" is a full push of 1.
		stick.AddComponent<JoyStick> ().radius = 50;
		GameObject player = New ("Player");
		player.AddComponent<CharacterController> ();
		player.AddComponent<Animation> ();
		JoyStickObjectMovementScript move = player.AddComponent<JoyStickObjectMovementScript> ();
		move.moveJoystickObject = stick;
		move.jumpSpeed = 6;
		// The jump button passes its own object to the movement script and also carries a
		// DialogButton.
		Tap ("JumpButton", "Jump", button => move.JumbButton_OnClick (button.gameObject)).AddComponent<DialogButton> ();

		// The camera starts 1.5 units above and 6 behind the player, the offset the follow test
		// checks after the player moves.
		At (New ("Camera"), 0, 1.5f, -6).AddComponent<SimpleSmoothFollow> ().target = player.transform;
		GameObject timer = New ("Timer");
		timer.AddComponent<Text> ();
		timer.AddComponent<TimeCounter> ();
		TimeHandler bar = New ("TimeBar").AddComponent<TimeHandler> ();
		bar.timeBar = bar.gameObject;
		bar.TimerMinutesText = timer.GetComponent<Text> ();
		bar.totalTime = 1;
		bar.totalTime1 = 300;

		GameObject path = New ("PathWay");
		path.AddComponent<PathWay> ();
		// Four nodes at the corners of a 40 by 40 square, added as children of PathWay in this
		// order, which is the order PathWay's nodes are checked in.
		Transform[] nodes = {
			At (New ("Node1", path), 20, 0, 20).transform, At (New ("Node2", path), 20, 0, -20).transform,
			At (New ("Node3", path), -20, 0, -20).transform, At (New ("Node4", path), -20, 0, 20).transform
		};
		GameObject car = At (New ("TargetCar"), 0, 0, 30);
		car.AddComponent<Rigidbody> ();
		car.AddComponent<NavMeshAgent> ();
		TrafficMovement traffic = car.AddComponent<TrafficMovement> ();
		traffic.Source = car;
		traffic.target = nodes;
		// A position set here does not follow the car, so the Target box is placed at the car's
		// own world position.
		At (New ("Target", car, tag: "Target"), 0, 0, 30).AddComponent<BoxCollider> ();

		GameObject bus = At (New ("MiniBus", tag: "MiniBus"), 0, 0, 60);
		bus.AddComponent<BoxCollider> ();
		// The MiniBus tag lets "touch MiniBus" find the bus, and its scale sets the size of its
		// box for raycasts.
		bus.transform.localScale = new Vector3 (2, 2, 4);
		MoveCivilians civilian = At (New ("Civilian"), -10, 0, 10).AddComponent<MoveCivilians> ();
		civilian.target = bus.transform;
		civilian.speed = 2;
		GameObject walker = At (New ("Walker"), -5, 0, 0);
		walker.AddComponent<Animation> ();
		MoveTowardsCar toCar = walker.AddComponent<MoveTowardsCar> ();
		toCar.target = car.transform;
		toCar.speed = 1.5f;
		New ("Sprinkler").AddComponent<ParticleHit> ();

		ObjectivesScript objectives = New ("ObjectiveZone").AddComponent<ObjectivesScript> ();
		objectives.CurrentObjective = New ("CurrentObjective");
		objectives.NextObjective = New ("NextObjective", active: false);
		objectives.ProgressBar = New ("ProgressBar", active: false);
		objectives.Message = New ("Message", active: false);

		// PoliceCar starts inactive under an active PoliceAnimation; the tests hide
		// PoliceAnimation to play a level without the police sequence.
		New ("PoliceCar", New ("PoliceAnimation"), false);
		// TargetDetection is put on the player, one of the objects that "touch Target" sends
		// OnTriggerEnter to.
		TargetDetection detection = player.AddComponent<TargetDetection> ();
		detection.levelCompleteLayer = New ("LevelComplete", active: false);
		detection.pauseButton = New ("PauseButton");
		detection.timer = timer;
		detection.CarTitleControl = New ("CarTitleControl");
		detection.BgSound = Sound (New ("GameMusic"));
		detection.levelCompleteObj = New ("LevelCompleteSound", active: false);
		detection.levelcompleteSound = Sound (detection.levelCompleteObj);
		detection.PanimationSoundObj = New ("PoliceSound", active: false);
		detection.PanimationSound = Sound (detection.PanimationSoundObj);
	}
}
