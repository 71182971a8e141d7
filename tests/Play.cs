using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scenes the way the program does and drives them with the host's commands.
/// </summary>
static class Play {
	static List<KeyValuePair<FieldInfo, object>> initial;
	static System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

	/// <summary>
	/// A new launch: the game's statics as the first launch found them (session stores emptied),
	/// the first culture, then SCENE from the start.
	/// </summary>
	public static void Launch (string scene, int seed = 1, bool keepPrefs = false) {
		System.Globalization.CultureInfo.CurrentCulture = culture;
		if (!keepPrefs)
			PlayerPrefs.path = Path.GetTempFileName ();
		if (initial == null) {
			initial = new List<KeyValuePair<FieldInfo, object>> ();
			foreach (Type type in typeof(PawnController).Assembly.GetTypes ())
				foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
						initial.Add (new KeyValuePair<FieldInfo, object> (field, field.GetValue (null)));
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial) {
			field.Key.SetValue (null, field.Value);
			if (field.Value is IDictionary)
				((IDictionary)field.Value).Clear ();
		}
		Assert.True (Program.Start (scene, seed));
	}

	public static void Run (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	public static GameObject Obj (string name) {
		foreach (GameObject go in Host.Objects)
			if (go.name == name)
				return go;
		return null;
	}

	public static T Get<T> (string name) where T : Component {
		return Obj (name).GetComponent<T> ();
	}

	public static bool Active (string name) {
		GameObject go = Obj (name);
		return go != null && go.activeInHierarchy;
	}

	public static string Text (string name) {
		GameObject go = Obj (name);
		TextMesh mesh = go.GetComponent<TextMesh> ();
		return mesh != null ? mesh.text : go.GetComponent<UnityEngine.UI.Text> ().text;
	}

	/// <summary>
	/// Scene game through the start and queue menus, with the start menu's saved settings.
	/// </summary>
	public static void StartGame (int seed = 1, bool keepPrefs = false) {
		Launch ("game", seed, keepPrefs);
		Run ("touch StartMenu_StartButton", "wait 3.5", "touch QueueMenu_OKButton", "wait 1");
	}

	public static AbstractPlayer Human {
		get { return PawnController.getPlayer (PawnController.humanId).getModel (); }
	}

	/// <summary>
	/// Lets the robots play until the human may roll, declining their trade offers on the way.
	/// </summary>
	public static void UntilHumanTurn () {
		for (int i = 0; i < 120 && !Active ("RollButton"); i++) {
			if (Active ("TradeMenu"))
				Run ("touch TradeMenu_DeclineButton");
			Run ("wait 1");
		}
		Assert.True (Active ("RollButton"));
	}

	/// <summary>
	/// Walks the current player to SQUARE through the game's own move, then lets it act there.
	/// </summary>
	public static void WalkTo (int square) {
		int steps = (square - PawnController.getCurrentPlayer ().getCurrentPosition () + 40) % 40;
		PawnController.getCurrentPlayer ().StartCoroutine ("goTo", square);
		Run ("wait " + (steps * 0.25f + 0.5f).ToString (System.Globalization.CultureInfo.InvariantCulture));
	}
}
