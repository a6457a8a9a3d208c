// Plays the start (example/) on commands, as a user would; the engine's state is static, so one test at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {
	public const string Menu = "wait 3\n";
	public const string CarPanel = Menu + "mainmenu Buttons play\nwait 2.5\n";

	// From the splash through car and level selection until the level has loaded.
	public static string Level (int level, int time = 90) {
		return CarPanel + "mainmenu Carselection\nwait 2.5\nmainmenu levelTime " + time + "\nmainmenu levelselection " + level + "\nwait 3\n";
	}

	// A run from empty PlayerPrefs but for the saved values given; returns the screens, [0] the start's,
	// then one a command, each with what the command printed.
	public static string[] Run (string commands, params (string key, int value)[] saved) {
		File.Delete ("PlayerPrefs.txt");
		foreach (var s in saved) {
			PlayerPrefs.SetInt (s.key, s.value);
		}
		return Again (commands);
	}

	// A new start that keeps the PlayerPrefs of the run before.
	public static string[] Again (string commands) {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Program.Run (new StringReader (commands));
		return output.ToString ().Split ("> ");
	}

	public static GameObject Find (string name) {
		return Engine.objects.Find (o => o.name == name);
	}
}
