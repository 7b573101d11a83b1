using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the start with a PlayerPrefs file of the test's own and runs its commands.
public class GameTest {
	/// <summary>
	/// Each test gets its own PlayerPrefs file; tests run one at a time because the engine state
	/// and Console output are static and shared.
	/// </summary>
	protected string prefs = Path.GetTempFileName();
	StringWriter output = new StringWriter();

	protected string Start(string saved = "") {
		File.WriteAllText(prefs, saved);
		Console.SetOut(output);
		// Cleared before booting, so the returned text is only what booting printed.
		output.GetStringBuilder().Clear();
		Example.Boot(prefs);
		return output.ToString();
	}

	protected string Run(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Example.Command(command);
		return output.ToString();
	}

	protected static string Label(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static string[] Labels(string name) {
		return Engine.All<Text>().Where(text => text.gameObject.name == name).Select(text => text.text).ToArray();
	}

	/// <summary>
	/// Counts the printed lines that begin with the given text.
	/// </summary>
	protected static int Count(string output, string line) {
		return output.Split('\n').Count(printed => printed.StartsWith(line));
	}
}
