// The start: loads the splash scene and steps frames, reading typed commands to act as the player.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		GameScenes.RegisterAll ();
		Engine.LoadScene ("Splash");
		// && binds tighter than ||, so demo mode runs either when stdin is redirected and already
		// empty (Peek is -1) or when the first argument is "--demo"; it steps 3 s and prints the
		// scene tree.
		if (Console.IsInputRedirected && Console.In.Peek () < 0 || args.Length > 0 && args[0] == "--demo") {
			Engine.Run (3f);
			Show ();
			return;
		}
		Console.WriteLine ("commands: send <object> <message> | key <KeyCode> | wait <seconds> | show | quit");
		Engine.Run (1.1f); // the splash opens the main menu after 1 s: commands act on the main menu
		string line;
		// The loop stops either when the game reports it has quit or when input ends (ReadLine
		// returns null).
		while (!Engine.HasQuit && (line = Console.ReadLine ()) != null) {
			string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			switch (w[0]) {
			case "send":
				// A message name is needed too: "send MainMenu" alone has only two words, leaves
				// go null and prints "no active object MainMenu".
				GameObject go = w.Length > 2 ? GameObject.Find (w[1]) : null;
				if (go == null)
					Console.WriteLine ("no active object " + (w.Length > 1 ? w[1] : ""));
				else
					go.SendMessage (w[2]);
				// One frame is stepped after a send or key so the scripts can react before the
				// next command is read.
				Engine.Step ();
				break;
			case "key":
				Engine.KeyUp ((KeyCode)Enum.Parse (typeof(KeyCode), w[1]));
				Engine.Step ();
				break;
			case "wait":
				// InvariantCulture makes "0.5" parse with a dot whatever the machine's locale.
				Engine.Run (float.Parse (w[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show ();
				break;
			case "quit":
				Application.Quit ();
				break;
			default:
				Console.WriteLine ("unknown command: " + w[0]);
				break;
			}
		}
		Console.WriteLine (Engine.HasQuit ? "game quit" : "input ended");
	}

	static void Show ()
	{
		Console.WriteLine ("scene: " + Engine.LoadedScene);
		foreach (GameObject go in Engine.Roots)
			Print (go.transform, 0);
	}

	static void Print (Transform t, int depth)
	{
		// An inactive object hides its whole subtree: the return comes before its children are
		// visited.
		if (!t.gameObject.activeInHierarchy)
			return;
		TextMesh text = t.GetComponent<TextMesh> ();
		// Indent is two spaces per level, and a label's text follows in quotes, e.g. "  cashValue"
		// then its text at depth 1.
		Console.WriteLine (new string (' ', depth * 2) + t.name + (text != null ? " \"" + text.text + "\"" : ""));
		foreach (Transform child in t)
			Print (child, depth + 1);
	}
}
