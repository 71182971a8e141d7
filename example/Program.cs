// The start: does the host's part of the Unity player. It registers the scenes, loads one, runs
// the frame loop and hands a user's touches, clicks and keys to the scripts as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static int Main (string[] args) {
		string scene = "0";
		int seed = Environment.TickCount;
		for (int i = 0; i < args.Length; i++) {
			if (args [i] == "--seed" && i + 1 < args.Length)
				seed = int.Parse (args [++i]);
			else
				scene = args [i];
		}
		if (!Start (scene, seed)) {
			Console.WriteLine ("unknown scene: " + scene);
			return 1;
		}
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "quit")
				break;
			Run (line);
		}
		return 0;
	}

	/// <summary>
	/// Registers the scenes in their build order and loads SCENE (a name or an index).
	/// </summary>
	public static bool Start (string scene, int seed) {
		Host.Reset (seed);
		Host.AddScene ("game", GameScene.Build);
		Host.AddScene ("BoardGame", KitScenes.BoardGame);
		Host.AddScene ("TurnBased", KitScenes.TurnBased);
		Host.AddScene ("SelectRoll", KitScenes.SelectRoll);
		int index = Host.SceneIndex (scene);
		if (index < 0)
			return false;
		Host.LoadScene (index);
		Host.Frame ();
		return true;
	}

	public static void Run (string line) {
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A name runs to the end of the line; for touch, up to a trailing number.
		string name = string.Join (" ", words, 1, words.Length - 1);
		float dx;
		switch (words [0]) {
		case "touch":
			if (words.Length > 2 && float.TryParse (words [words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx))
				Touch (string.Join (" ", words, 1, words.Length - 2), dx);
			else
				Touch (name, 0);
			break;
		case "click":
			GameObject clicked = Active (name);
			if (clicked != null)
				clicked.SendMessage ("OnMouseDown");
			Host.Frame ();
			break;
		case "mouse":
			Host.Axis ("Mouse X", Number (words [1]));
			Host.Axis ("Mouse Y", Number (words [2]));
			Host.Frame ();
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse (name, true, out key))
				Host.KeyDown (key);
			else
				Console.WriteLine ("unknown key: " + name);
			Host.Frame ();
			break;
		case "call":
			GameObject target = Active (words [1]);
			if (target != null) {
				int number;
				if (words.Length < 4)
					target.SendMessage (words [2]);
				else if (int.TryParse (words [3], out number))
					target.SendMessage (words [2], number);
				else
					target.SendMessage (words [2], words [3]);
			}
			Host.Frame ();
			break;
		case "wait":
			Host.Wait (Number (words [1]));
			break;
		case "show":
			if (words.Length > 1) {
				GameObject shown = Find (name);
				if (shown == null)
					Console.WriteLine (name + ": none");
				else
					Console.WriteLine (name + ": active " + shown.activeInHierarchy + ", position " + shown.transform.position + ", rotation " + shown.transform.eulerAngles);
			} else {
				foreach (string text in Texts ())
					Console.WriteLine (text);
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>
	/// Every visible text of the active objects as "NAME: text", newlines as \n (faded ones left
	/// out), then each die in play as "die NAME: the value on top" (0 while it rolls).
	/// </summary>
	public static List<string> Texts () {
		List<string> texts = new List<string> ();
		foreach (GameObject go in Host.Objects) {
			if (!go.activeInHierarchy)
				continue;
			TextMesh mesh = go.GetComponent<TextMesh> ();
			MeshRenderer renderer = go.GetComponent<MeshRenderer> ();
			if (mesh != null && (renderer == null || renderer.enabled) && mesh.color.a > 0)
				texts.Add (go.name + ": " + mesh.text.Replace ("\n", "\\n"));
			UnityEngine.UI.Text ui = go.GetComponent<UnityEngine.UI.Text> ();
			if (ui != null)
				texts.Add (go.name + ": " + ui.text.Replace ("\n", "\\n"));
		}
		foreach (GameObject go in Host.Objects)
			if (go.activeInHierarchy && go.GetComponent<Dice> () != null)
				texts.Add ("die " + go.name + ": " + go.GetComponent<Dice> ().roll);
		foreach (KeyValuePair<string, string> label in Host.GuiLabels)
			texts.Add (label.Key + ": " + label.Value.Replace ("\n", "\\n"));
		return texts;
	}

	/// <summary>
	/// A touch that begins on an active object NAME with an enabled collider, DX world units right
	/// of its centre, at the screen point of the first camera whose ray hits one there; then one
	/// frame runs.
	/// </summary>
	static void Touch (string name, float dx) {
		foreach (GameObject go in Host.Objects) {
			Camera camera = go.GetComponent<Camera> ();
			if (camera == null || !camera.enabled || !go.activeInHierarchy)
				continue;
			foreach (GameObject target in Host.Objects) {
				Collider collider = target.GetComponent<Collider> ();
				if (target.name != name || !target.activeInHierarchy || collider == null || !collider.enabled)
					continue;
				Vector3 screen = camera.WorldToScreenPoint (target.transform.position + camera.transform.right * dx);
				RaycastHit hit;
				if (Physics.Raycast (camera.ScreenPointToRay (screen), out hit) && hit.collider.gameObject == target) {
					Host.Touch (screen);
					Host.Frame ();
					return;
				}
			}
		}
		Console.WriteLine ("nothing to touch: " + name);
		Host.Frame ();
	}

	static GameObject Active (string name) {
		GameObject found = null;
		foreach (GameObject go in Host.Objects)
			if (go.name == name && go.activeInHierarchy && (found == null || go.GetComponent<Collider> () != null))
				found = go;
		if (found == null)
			Console.WriteLine ("no active object: " + name);
		return found;
	}

	static GameObject Find (string name) {
		foreach (GameObject go in Host.Objects)
			if (go.name == name)
				return go;
		return null;
	}

	static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}
}
