// The host's part: starts the game on the engine stand-in, reads the player's input from standard
// input, one command a line, plays frames, and prints what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text into play: Main reads one command a line until input ends or the game has ended, and
/// after each command prints the scene, the saved prefs, the shared Constants and every active
/// object.
/// </summary>
public static class Host {
	public static void Main () {
		Start ();
		Show ();
		string line;
		while (!Engine.ended && (line = Console.ReadLine ()) != null) {
			Do (line);
			Show ();
		}
		// When input runs out first, a quit is still played, so the active scripts get
		// OnApplicationQuit before the program exits.
		if (!Engine.ended) Do ("quit");
	}

	public static void Start () {
		Scenes.Register ();
		Engine.Load ("NewMainMenu");
		Play ();
	}

	// One frame, then a frame of each scene that opens at the end of the one before.
	static void Play () {
		// Frame returns true only when it opened a new scene, so the new scene's first frame runs
		// here too and its Start methods run before the next command; the loop stops after a frame
		// that opens no scene or ends the game.
		while (Engine.Frame ()) {
		}
	}

	static List<GameObject> Active () {
		return Engine.objects.Where (o => o.activeInHierarchy).ToList ();
	}

	static float Number (string text) {
		// The invariant culture makes "0.5" parse with a dot on any machine; text that is not a
		// number throws a FormatException.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static void SendAll (string message, object value) {
		foreach (GameObject o in Active ()) {
			o.SendMessage (message, value);
		}
	}

	// Taps, keys and quitting take one frame to act, a wait its seconds of frames; the rest act at once.
	public static void Do (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string what = words.Length > 1 ? words[1] : "";
		// A missing second word gives the empty tag; when several active objects share a tag, the
		// earliest in Engine.objects is taken.
		GameObject tagged = Active ().FirstOrDefault (o => o.tag == what);
		int frames = 0;
		switch (words.Length == 0 ? "" : words[0]) {
		case "tap":
			// Only an active object with a Button can be tapped; onClick runs at once, and the one
			// frame after it lets a scene change it asked for take place.
			Button button = tagged ? tagged.GetComponent<Button> () : null;
			if (button == null) {
				Console.WriteLine ("no button " + what);
				return;
			}
			button.onClick ();
			frames = 1;
			break;
		case "key":
			// The name stays in Input.pressed for exactly one frame, since Frame clears the set at
			// its end.
			Input.pressed.Add (what);
			frames = 1;
			break;
		case "drag":
			Input.fingerDown = true;
			// Both coordinates are required; no frame is played, and the finger stays down at this
			// point through later waits until release.
			Input.mousePosition = new Vector3 (Number (words[1]), Number (words[2]), 0);
			break;
		case "release":
			Input.fingerDown = false;
			break;
		case "touch":
			if (!tagged) {
				Console.WriteLine ("nothing tagged " + what);
				return;
			}
			// Every other active object gets OnTriggerEnter with the tagged object's Collider,
			// which is null if it has none.
			foreach (GameObject o in Active ().Where (o => o != tagged)) {
				o.SendMessage ("OnTriggerEnter", tagged.GetComponent<Collider> ());
			}
			break;
		case "hit":
			GameObject named = GameObject.Find (what);
			if (!named) {
				Console.WriteLine ("nothing named " + what);
				return;
			}
			SendAll ("OnParticleCollision", named);
			break;
		case "wait":
			// Seconds become frames at 30 a second, unscaled by Time.timeScale: wait 0.1 plays 3
			// frames and wait 1.9 plays 57.
			frames = (int)Math.Round (Number (what) / Engine.frameTime);
			break;
		case "pause":
		case "resume":
			// pause sends true and resume sends false to OnApplicationPause.
			SendAll ("OnApplicationPause", words[0] == "pause");
			break;
		case "quit":
			Application.Quit ();
			frames = 1;
			break;
		default:
			Console.WriteLine ("commands: tap TAG, key Escape|Jump, drag X Y, release, touch TAG, hit NAME, wait SECONDS, pause, resume");
			return;
		}
		// Stops early once the game ends, so frames left over from a long wait are not played.
		for (; frames > 0 && !Engine.ended; frames--) {
			Play ();
		}
	}

	public static void Show () {
		Console.WriteLine ("scene: " + Engine.scene + (Engine.ended ? " (quit)" : ""));
		Console.WriteLine ("prefs: " + string.Join (" ", PlayerPrefs.Load ().Select (p => p.Key + "=" + p.Value)));
		// Only non-const fields are read, so the Player_Last_Unlock key is left out.
		Console.WriteLine ("constants: " + string.Join (" ", typeof (Constants).GetFields ().Where (f => !f.IsLiteral).Select (f => f.Name + "=" + f.GetValue (null))) + " timeScale=" + Time.timeScale);
		foreach (GameObject o in Active ()) {
			string shows = "";
			Text text = o.GetComponent<Text> ();
			Animation animation = o.GetComponent<Animation> ();
			AudioSource sound = o.GetComponent<AudioSource> ();
			if (text) shows += " text " + text.text;
			if (animation && animation.clip != null) shows += " clip " + animation.clip;
			if (sound && sound.isPlaying) shows += " playing";
			// Scale is printed only where it differs from (1, 1, 1), as for the ground and the
			// bus.
			if (!o.transform.localScale.Equals (Vector3.one)) shows += " scale " + o.transform.localScale;
			Console.WriteLine ("  " + o.name + " " + o.transform.position + shows);
		}
	}
}
