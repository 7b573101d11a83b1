// The start: does the engine's part for the scripts in src/. It builds their scenes and prefabs by
// name (placeholders, no art), loads GameScene and turns typed commands into touches, button
// presses and game time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	const string USAGE = "usage: swipe X1 Y1 X2 Y2 [SECONDS] | wait SECONDS | press OBJECT METHOD [N] | type OBJECT TEXT | show | quit";

	public static void Main() {
		// The PLAYERPREFS environment variable names the saved settings file; without it the file
		// is PlayerPrefs.prefs in the working directory.
		Boot(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.prefs");
		string line;
		// Input ends at end of stream, at a "quit" line, or once a script has called
		// Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Command(line);
			} catch (Exception) {
				// Any failure prints the usage and the loop goes on: an unknown word, a missing or
				// unparsable argument, or a press that no script answers.
				Console.WriteLine(USAGE);
			}
		}
		// Unity writes the PlayerPrefs when the application quits.
		PlayerPrefs.Save();
	}

	public static void Boot(string prefs) {
		PlayerPrefs.Load(prefs);
		Engine.scenes["GameScene"] = BuildGameScene;
		Engine.scenes["StoreScene"] = BuildStoreScene;
		// Register takes each prefab out of the roots, so no prefab gets frames until it is
		// instantiated.
		for (int i = 0; i < 10; i++) {
			GameObject spinner = Make("Spinner" + i, null, typeof(Spinner));
			Make("SpinnerBody", spinner, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().angularDrag = 0.2f;
			Make("SpinnerFun", spinner, typeof(SpriteRenderer));
			Engine.Register("Prefabs/Spinner" + i, spinner);
		}
		GameObject record = Make("Record", null, typeof(Image));
		Make("Flag", record, typeof(Image));
		Texts(record, "Nick", "Order", "Score");
		Engine.Register("Prefabs/Record", record);
		foreach (string clip in new[] { "Touch", "Swipe", "Complete" })
			Engine.Register("Sounds/" + clip, new AudioClip { name = clip });
		Engine.Boot("GameScene");
		// This first frame runs Start on the scene's scripts.
		Engine.Frame();
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "swipe") {
			// A duration of 0.2 seconds at the 0.02 step gives 10 frames; Max keeps at least one,
			// so even a zero duration presses and releases.
			float seconds = words.Length > 5 ? Number(words[5]) : 0.1f;
			int frames = Math.Max(1, (int)Math.Round(seconds / Engine.step));
			// That is frames + 1 frames: held for the first ones, released on the last at the end
			// point, so 100 to 500 over 10 frames reads as 400 pixels in 0.2 seconds.
			for (int i = 0; i <= frames; i++) {
				float t = (float)i / frames;
				Input.mousePosition = new Vector3(Mathf.Lerp(Number(words[1]), Number(words[3]), t), Mathf.Lerp(Number(words[2]), Number(words[4]), t), 0);
				Input.touching = i < frames;
				Engine.Frame();
			}
		} else if (words[0] == "wait") {
			// Stops early if a script quits.
			for (int i = (int)Math.Round(Number(words[1]) / Engine.step); i > 0 && !Engine.quit; i--) Engine.Frame();
		} else if (words[0] == "press") {
			GameObject target = GameObject.Find(words[1]);
			// Extra words become int arguments; a count that the method does not take throws out
			// of Call and prints the usage.
			object[] args = words.Skip(3).Select(word => (object)int.Parse(word)).ToArray();
			// ToList makes every script on the object get the call before the check; an object not
			// found matches no script.
			if (!Engine.All<MonoBehaviour>().Where(script => script.gameObject == target).Select(script => Engine.Call(script, words[2], args)).ToList().Contains(true)) throw new ArgumentException();
			// A second frame lets a scene that the press loaded start.
			Engine.Frame();
			Engine.Frame();
		} else if (words[0] == "type") {
			// The text is the rest of the line after the object's name and one space, with inner
			// spaces kept.
			GameObject.Find(words[1]).GetComponent<Text>().text = line.Substring(line.IndexOf(words[1]) + words[1].Length + 1);
		} else if (words[0] == "show") {
			// Only enabled Texts on active objects are listed.
			foreach (Text text in Engine.All<Text>().Where(text => text.enabled))
				Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", " "));
		} else {
			throw new ArgumentException();
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Make(string name, GameObject parent, params Type[] components) {
		GameObject gameObject = new GameObject(name);
		if (parent != null) gameObject.transform.SetParent(parent.transform);
		foreach (Type type in components) gameObject.AddComponent(type);
		return gameObject;
	}

	static void Texts(GameObject parent, params string[] names) {
		foreach (string name in names) Make(name, parent, typeof(Text));
	}

	// Canvas comes first: its UserInterface starts before GameScene, which uses it in Start.
	static void BuildGameScene() {
		GameObject canvas = Make("Canvas", null, typeof(UserInterface));
		GameObject gameUI = Make("GameUI", canvas);
		Texts(gameUI, "RPMLabel", "SpinsLabel", "SwipesLabel", "GameCoinsLabel");
		Make("GameCoinsImage", gameUI, typeof(Image));
		Make("Fade", canvas, typeof(Image));
		Texts(Make("CompleteUI", canvas), "Message", "CoinsLabel");
		GameObject leaderboardUI = Make("LeaderboardUI", canvas, typeof(Leaderboard));
		Make("Records", leaderboardUI);
		Texts(leaderboardUI, "StatusLabel");
		Texts(Make("SetName", leaderboardUI), "NameText");
		GameObject menuUI = Make("MenuUI", canvas, typeof(Menu));
		Texts(Make("ButtonSound", menuUI), "Text");
		Texts(Make("ButtonVibration", menuUI), "Text");
		Texts(Make("RateUI", canvas, typeof(Rate)), "RateLabel");
		Make("GameScene", null, typeof(GameScene));
		Make("SwipeManager", null, typeof(SwipeManager));
		BuildSoundManager();
	}

	static void BuildStoreScene() {
		Make("StoreScene", null, typeof(StoreScene));
		Make("CoinsLabel", null, typeof(Text));
		for (int i = 0; i < 10; i++) {
			GameObject thumb = Make("SpinnerThumb" + i, null, typeof(Image));
			GameObject buttonAction = Make("ButtonAction", thumb, typeof(Button));
			Texts(buttonAction, "Text");
			Make("Coin", buttonAction, typeof(Image));
			Texts(thumb, "Description");
		}
		BuildSoundManager();
	}

	static void BuildSoundManager() {
		GameObject gameObject = Make("SoundManager", null);
		SoundManager soundManager = gameObject.AddComponent<SoundManager>();
		soundManager.audioSound = gameObject.AddComponent<AudioSource>();
		soundManager.audioMusic = gameObject.AddComponent<AudioSource>();
	}
}
