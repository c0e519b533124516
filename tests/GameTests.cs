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
		File.Delete (PlayerPrefs.file);
		foreach (FieldInfo field in typeof (Constants).GetFields ().Where (f => !f.IsLiteral)) {
			field.SetValue (null, Activator.CreateInstance (field.FieldType));
		}
		Time.timeScale = 1;
		Engine.quitting = Engine.ended = false;
		Input.fingerDown = false;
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
		return Engine.objects.First (o => o.name == name);
	}

	static bool Shown (string name) {
		return Get (name).activeInHierarchy;
	}

	static bool Playing (string name) {
		return Get (name).GetComponent<AudioSource> ().isPlaying;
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
}
