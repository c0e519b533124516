/*
 * Plays the game end to end through the host's text commands and checks what the scenes do. The
 * constructor of each test wipes the saved prefs and the shared static state, captures console
 * output and error in two writers, and opens the main menu. In those writers the ad, analytics and
 * OpenURL lines land in output, and Debug.Log and DrawLine lines land in the log. Objects are
 * looked up by name in Engine.objects, which holds only the open scene's objects. Parallel runs
 * are turned off because the engine, input, time scale, prefs file and Constants are all static
 * and shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game from a clean state and plays it through the example's scenes and frame loop.
public class GameTests {
	readonly StringWriter output = new StringWriter (), log = new StringWriter ();

	public GameTests () {
		// With the file gone, each test reads only what its own run saves, and GetInt gives 0 for
		// any key not yet written.
		File.Delete (PlayerPrefs.file);
		// Each non-const Constants field gets its type's default, 0 or false, from a fresh default
		// instance; const fields cannot be assigned and are skipped.
		foreach (FieldInfo field in typeof (Constants).GetFields ().Where (f => !f.IsLiteral)) {
			field.SetValue (null, Activator.CreateInstance (field.FieldType));
		}
		// Level completion leaves the scale at 0, which would make deltaTime 0 and stall every
		// later test's clock and movement.
		Time.timeScale = 1;
		// A test that quit leaves ended set, which would stop Do from playing any frame in later
		// tests.
		Engine.quitting = Engine.ended = false;
		Input.fingerDown = false;
		// The writers must be in place before Host.Start, so the menu's startup ad and analytics
		// lines are captured for the first test.
		Console.SetOut (output);
		Console.SetError (log);
		Host.Start ();
	}

	static void Play (params string[] commands) {
		foreach (string command in commands) {
			Host.Do (command);
		}
	}

	static GameObject Get (string name) {
		// Searches active and inactive objects alike and throws if no object has the name.
		return Engine.objects.First (o => o.name == name);
	}

	static bool Shown (string name) {
		return Get (name).activeInHierarchy;
	}

	static bool Playing (string name) {
		return Get (name).GetComponent<AudioSource> ().isPlaying;
	}

	static int Count (StringWriter writer, string text) {
		// Splitting yields one more piece than there are matches: "a x b x" split on "x" gives
		// three pieces, so a count of two.
		return writer.ToString ().Split (text).Length - 1;
	}

	static Vector3 Position (string name) {
		return Get (name).transform.position;
	}

	static void StartLevelOne () {
		// Play opens level selection, tag 1 chooses level one, and tag 12 is the Next button,
		// which opens GamePlay.
		Play ("tap Play", "tap 1", "tap 12");
	}

	[Fact]
	public void MainMenuOpensWithAdsAnalyticsAndMusic () {
		Assert.Contains ("ad: createBanner banner TopLeft", output.ToString ());
		Assert.Contains ("ad: requestInterstitalAd interstitial-on-start", output.ToString ());
		Assert.Contains ("analytics opened", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundValue"));
		Assert.True (Shown ("Listener"));
		Assert.True (Playing ("MenuMusic"));
	}

	[Fact]
	public void SoundSwitchIsSavedAndFollowedByLevelSelection () {
		Play ("tap Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundValue"));
		Assert.False (Shown ("Listener"));
		Assert.False (Shown ("MenuMusic"));
		Play ("tap Play");
		Assert.False (Shown ("Listener"));
		Assert.False (Playing ("Music"));
		Play ("tap 11", "tap SoundOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundValue"));
		Assert.True (Shown ("Listener"));
		Assert.True (Playing ("MenuMusic"));
		Play ("tap Play");
		Assert.True (Shown ("Listener"));
		Assert.True (Playing ("Music"));
	}

	[Fact]
	public void ExitPromptAsksForTheAdOnceAndNoOrYesAnswersIt () {
		Play ("key Escape");
		Assert.True (Shown ("ExitLayer"));
		Assert.False (Shown ("Play") || Shown ("MoreApps") || Shown ("RateUs"));
		Play ("tap No", "key Escape");
		// Only the first Escape asks for the exit ad; the second Escape, after No, does not ask
		// again.
		Assert.Equal (1, Count (output, "interstitial-on-exit"));
		Play ("tap No");
		Assert.False (Shown ("ExitLayer"));
		Assert.True (Shown ("Play") && Shown ("MoreApps") && Shown ("RateUs"));
		Play ("key Escape", "tap Yes");
		Assert.True (Engine.ended);
		Assert.Contains ("analytics closed", output.ToString ());
	}

	[Fact]
	public void StoreButtonsOpenTheirPages () {
		Play ("tap MoreApps", "tap RateUs");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/dev?id=", output.ToString ());
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", output.ToString ());
	}

	[Fact]
	public void PlayOpensLevelSelection () {
		Play ("tap Play");
		Assert.Equal ("LevelSelection", Engine.scene);
	}

	[Fact]
	public void LevelsUpToTheSavedCountAreOpen () {
		Play ("tap Play");
		Assert.Contains ("interstitial-objective-scene", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.Player_Last_Unlock));
		Assert.False (Shown ("Lock1"));
		Assert.NotNull (Get ("Level1").GetComponent<BoxCollider> ());
		Assert.True (Shown ("Lock2"));
		Assert.Null (Get ("Level2").GetComponent<BoxCollider> ());
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 3);
		Play ("tap 11", "tap Play");
		Assert.False (Shown ("Lock3"));
		Assert.True (Shown ("Lock4"));
	}

	[Fact]
	public void OpenLevelShowsItsObjectiveAndLockedOneTheMessage () {
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 2);
		Play ("tap Play", "tap 1", "tap 2");
		Assert.False (Shown ("Objective1"));
		Assert.True (Shown ("Objective2") && Shown ("Next"));
		Assert.Equal (2, Constants.LevelNumber);
		Assert.Equal (116, Constants.Timing);
		Play ("tap 3");
		Assert.True (Shown ("LockedMessage"));
		Assert.Equal (2, Constants.LevelNumber);
		Play ("tap 13");
		Assert.False (Shown ("LockedMessage"));
	}

	[Fact]
	public void BackAndEscapeLeaveLevelSelection () {
		Play ("tap Play", "tap 11");
		Assert.Equal ("NewMainMenu", Engine.scene);
		Play ("tap Play", "key Escape");
		Assert.Equal ("NewMainMenu", Engine.scene);
	}

	[Fact]
	public void StartOpensTheChosenLevel () {
		StartLevelOne ();
		Assert.Equal ("GamePlay", Engine.scene);
		Assert.Equal ("03:59", Get ("Timer").GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void JoystickWalksRunsMovesBackTurnsAndIdles () {
		StartLevelOne ();
		Assert.Equal ("Idle", Get ("Player").GetComponent<Animation> ().clip);
		// A stick offset of 0.2 walks the player to z = 3 over 30 frames, an offset of 0.8 runs 12
		// further to z = 15, and an offset of -0.8 brings it back 12 to z = 3.
		Play ("drag 100 110", "wait 1");
		Assert.Equal ("Walk", Get ("Player").GetComponent<Animation> ().clip);
		Assert.Equal (3, Position ("Player").z, 1);
		Play ("drag 100 140", "wait 1");
		Assert.Equal ("RunLoop", Get ("Player").GetComponent<Animation> ().clip);
		Assert.Equal (15, Position ("Player").z, 1);
		Play ("drag 100 60", "wait 1");
		Assert.Equal (3, Position ("Player").z, 1);
		// A sideways offset of 0.6 turns the player 18 degrees over one second.
		Play ("drag 130 100", "wait 1");
		Assert.Equal (18, Get ("Player").transform.eulerAngles.y, 1);
		Play ("release", "wait 0.1");
		Assert.Equal ("Idle", Get ("Player").GetComponent<Animation> ().clip);
		Constants.PoliceAnimation = true;
		Play ("drag 100 140", "wait 0.1");
		Assert.Equal ("Aming", Get ("Player").GetComponent<Animation> ().clip);
	}

	[Fact]
	public void JumpRisesAndFallsAndTimeScaleEasesBack () {
		StartLevelOne ();
		// The on-screen button and the Jump key must both lift the player above 1 and land it back
		// at exactly 0.
		foreach (string jump in new[] { "tap Jump", "key Jump" }) {
			Play (jump, "wait 0.4");
			Assert.True (Position ("Player").y > 1);
			Play ("wait 1");
			Assert.Equal (0, Position ("Player").y);
		}
		// Stepping off a ledge after standing starts the fall slowly.
		Get ("Player").transform.position = new Vector3 (0, 2, 0);
		Play ("wait 0.1");
		Assert.True (Position ("Player").y > 1.5f);
		// At scale 0.5 each frame's deltaTime halves, and the assertion requires the scale to be
		// back to 1 after 18 frames.
		Time.timeScale = 0.5f;
		Play ("wait 0.6");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RaycastFindsGroundBelowOrSomethingAhead () {
		StartLevelOne ();
		JoyStickObjectMovementScript player = Get ("Player").GetComponent<JoyStickObjectMovementScript> ();
		Assert.True (player.CheckRaycasting ());
		Play ("drag 100 150", "wait 3.5");
		Assert.False (player.CheckRaycasting ());
		Play ("wait 0.3");
		Assert.True (player.CheckRaycasting ());
	}

	[Fact]
	public void CameraFollowsBehindAndAboveLookingAtThePlayer () {
		StartLevelOne ();
		Play ("drag 100 150", "wait 2");
		Vector3 player = Position ("Player"), camera = Position ("Camera");
		Assert.Equal (player.z - 6, camera.z, 1);
		Assert.Equal (player.y + 1.5f, camera.y, 1);
		Vector3 looking = Get ("Camera").transform.TransformDirection (Vector3.forward);
		// Both vectors have unit length, so a distance near 0 means the camera's forward direction
		// points at the player.
		Assert.Equal (0, Vector3.Distance (looking, (player - camera) / Vector3.Distance (player, camera)), 2);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsUntilGameOver () {
		StartLevelOne ();
		// The timer starts at 03:59, which is 239 s; after 125 s it shows 114 s as 01:54, and 115
		// s more bring it to 00:00 and set isGameOver.
		Play ("wait 125");
		Assert.Equal ("01:54", Get ("Timer").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.False (Constants.isGameOver);
		Play ("wait 115");
		Assert.Equal ("00:00", Get ("Timer").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (Constants.isGameOver);
	}

	[Fact]
	public void TimeBarShrinksOverItsTimeToGameOver () {
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 4);
		// Raising the saved unlock to 4 opens level four, whose bar keeps half its width after 150
		// s and falls below 0.01 after 300.1 s, when the game is over.
		Play ("tap Play", "tap 4", "tap 12", "wait 150");
		Assert.Equal (0.5f, Get ("TimeBar").transform.localScale.x, 2);
		Assert.False (Constants.isGameOver);
		Play ("wait 150.1");
		Assert.True (Get ("TimeBar").transform.localScale.x < 0.01f);
		Assert.True (Constants.isGameOver);
		Assert.Equal ("01:59", Get ("Timer").GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void ReachingTheTargetPlaysThePoliceSequenceThenCompletesAndUnlocks () {
		StartLevelOne ();
		// OnTriggerEnter with the Target box reaches every other active object, including
		// TargetDetection on the player.
		Play ("touch Target");
		Vector3 car = Position ("TargetCar");
		Assert.True (Get ("TargetCar").GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Shown ("PoliceCar") && Playing ("PoliceSound"));
		Assert.False (Shown ("Timer") || Shown ("PauseButton") || Shown ("CarTitleControl"));
		// The unlock moves from 1 to 2 at the moment of the touch, before the police sequence
		// ends.
		Assert.Equal (2, PlayerPrefs.GetInt (Constants.Player_Last_Unlock));
		// The completion layer shows 8 s after the touch: 7.9 s of frames is too few and 0.1 s
		// more is enough.
		Play ("wait 7.9");
		Assert.False (Shown ("LevelComplete"));
		Play ("wait 0.1");
		Assert.True (Shown ("LevelComplete") && Playing ("LevelCompleteSound"));
		Assert.False (Shown ("PoliceCar"));
		Assert.Equal (0, Time.timeScale);
		// The car has not moved since the touch, because its Rigidbody became kinematic.
		Assert.Equal (car, Position ("TargetCar"));
	}

	[Fact]
	public void WithoutPoliceLevelCompletesAtOnceAndAReplayUnlocksNothing () {
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 2);
		StartLevelOne ();
		// Hiding PoliceAnimation also hides the PoliceCar under it, and the level then completes
		// on the touch itself.
		Get ("PoliceAnimation").SetActive (false);
		Play ("touch Target");
		Assert.True (Shown ("LevelComplete") && Playing ("LevelCompleteSound"));
		Assert.Equal (0, Time.timeScale);
		// With 2 already saved, finishing level one again leaves the unlock at 2.
		Assert.Equal (2, PlayerPrefs.GetInt (Constants.Player_Last_Unlock));
	}

	[Fact]
	public void MinibusShowsProgressThenNextObjectiveThenHidesThem () {
		StartLevelOne ();
		Play ("touch MiniBus");
		Assert.True (Shown ("ProgressBar"));
		// The progress bar shows for 2 s before the next objective and message appear, and 6 s
		// after that the current objective, message and bar are hidden.
		Play ("wait 1.9");
		Assert.False (Shown ("NextObjective") || Shown ("Message"));
		Play ("wait 0.1");
		Assert.True (Shown ("NextObjective") && Shown ("Message"));
		Play ("wait 5.9");
		Assert.True (Shown ("CurrentObjective"));
		Play ("wait 0.1");
		Assert.False (Shown ("CurrentObjective") || Shown ("Message") || Shown ("ProgressBar"));
		Assert.True (Shown ("NextObjective"));
	}

	[Fact]
	public void TrafficDrivesToRandomWaypointsAtTheLevelsSpeed () {
		StartLevelOne ();
		NavMeshAgent agent = Get ("TargetCar").GetComponent<NavMeshAgent> ();
		Vector3 start = Position ("TargetCar");
		// At scale 1 the agent moves speed / 30 each frame, so 30 frames at speed 10 cover 10
		// units.
		Play ("wait 1");
		Assert.Equal (10, agent.speed);
		Assert.Equal (10, Vector3.Distance (start, Position ("TargetCar")), 1);
		Vector3[] nodes = Get ("PathWay").GetComponent<PathWay> ().nodes.Select (n => n.position).ToArray ();
		var destinations = new System.Collections.Generic.HashSet<Vector3> ();
		// Forty half-second waits, 20 s in all, must always find a node as the destination and at
		// least two different nodes over the run.
		for (int i = 0; i < 40; i++) {
			Play ("wait 0.5");
			Assert.Contains (agent.destination, nodes);
			destinations.Add (agent.destination);
		}
		Assert.True (destinations.Count > 1);
	}

	[Fact]
	public void CiviliansWalkToTheirTargets () {
		StartLevelOne ();
		Vector3 civilian = Position ("Civilian"), walker = Position ("Walker");
		Play ("wait 1");
		Assert.Equal (2, Vector3.Distance (civilian, Position ("Civilian")), 1);
		// The drop in distance to the bus equals the 2 units walked, so the civilian heads
		// straight for the bus.
		Assert.Equal (2, Vector3.Distance (civilian, Position ("MiniBus")) - Vector3.Distance (Position ("Civilian"), Position ("MiniBus")), 1);
		Assert.Equal (1.5f, Vector3.Distance (walker, Position ("Walker")), 1);
		Assert.Equal ("Move_Walk225", Get ("Walker").GetComponent<Animation> ().clip);
	}

	[Fact]
	public void PathTakesItsChildNodesAndDrawsBetweenThem () {
		StartLevelOne ();
		Assert.Equal (new[] { "Node1", "Node2", "Node3", "Node4" }, Get ("PathWay").GetComponent<PathWay> ().nodes.Select (n => n.gameObject.name));
		// The lines are drawn one unit above the nodes, which sit at y = 0.
		Assert.Contains ("DrawLine (20.0, 1.0, 20.0) (20.0, 1.0, -20.0)", log.ToString ());
		Assert.Contains ("DrawLine (-20.0, 1.0, -20.0) (-20.0, 1.0, 20.0)", log.ToString ());
	}

	[Fact]
	public void ParticleHitsAreLoggedOnlyOnRigidbodies () {
		StartLevelOne ();
		// Walker has no Rigidbody and TargetCar has one, so only the second hit is logged.
		Play ("hit Walker");
		Assert.DoesNotContain ("Particlehit", log.ToString ());
		Play ("hit TargetCar");
		Assert.Contains ("Particlehit", log.ToString ());
	}

	[Fact]
	public void BackgroundClosesAnalyticsAndResumeOpensIt () {
		Play ("pause");
		// The menu's start already opened analytics once, so resume makes the count two; the pause
		// and resume in level selection add one close and one open, and quit adds the third close.
		Assert.Equal (1, Count (output, "analytics closed"));
		Play ("resume");
		Assert.Equal (2, Count (output, "analytics opened"));
		Play ("tap Play", "pause", "resume");
		Assert.Equal (2, Count (output, "analytics closed"));
		Assert.Equal (3, Count (output, "analytics opened"));
		Play ("quit");
		Assert.Equal (3, Count (output, "analytics closed"));
	}
}
