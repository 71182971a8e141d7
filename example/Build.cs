// The host's scene-building helpers: plain objects, placed and wired as a Unity scene would hold
// them, with blank placeholder art.
using UnityEngine;

public static class Build {
	// UI objects sit far from the board, seen by the UI camera; each touchable one has a slot of
	// its own so no two overlap on screen.
	public static readonly Vector3 uiCameraPosition = new Vector3 (1000, 0, -10);
	static int slot;

	public static void ResetSlots () {
		slot = 0;
	}

	public static GameObject Obj (string name, Transform parent) {
		return Obj (name, parent, Vector3.zero);
	}

	public static GameObject Obj (string name, Transform parent, Vector3 position) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static Material Blank (string name) {
		Material material = new Material ();
		material.name = name;
		return material;
	}

	public static AudioClip Clip (string name) {
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}

	public static TextMesh Text (string name, Transform parent, string text) {
		GameObject go = Obj (name, parent, parent != null ? parent.position : Vector3.zero);
		go.AddComponent<MeshRenderer> ();
		TextMesh mesh = go.AddComponent<TextMesh> ();
		mesh.text = text;
		mesh.color = Color.white;
		return mesh;
	}

	public static UnityEngine.UI.Text UIText (string name, Transform parent, string text) {
		UnityEngine.UI.Text ui = Obj (name, parent).AddComponent<UnityEngine.UI.Text> ();
		ui.text = text;
		return ui;
	}

	/// <summary>
	/// A touchable object with a collider in the next free slot of the UI plane.
	/// </summary>
	public static GameObject Button (string name, Transform parent) {
		GameObject go = Obj (name, parent, new Vector3 (1100 + (slot % 20) * 4, (slot / 20) * 4, 0));
		go.transform.localScale = new Vector3 (3, 3, 1);
		go.AddComponent<BoxCollider> ();
		slot++;
		return go;
	}

	/// <summary>
	/// A button with a label child, for scripts that read the button's own text.
	/// </summary>
	public static GameObject Button (string name, Transform parent, string label) {
		GameObject go = Button (name, parent);
		Text (name + "Text", go.transform, label);
		return go;
	}

	/// <summary>
	/// A die prefab (inactive template): body, collider, sound, and one trigger child per face
	/// whose number is the value on top when that face lies on the table.
	/// </summary>
	public static GameObject Die (string name, int faces, Transform parent) {
		GameObject die = Obj (name, parent);
		die.SetActive (false);
		die.AddComponent<MeshRenderer> ();
		die.AddComponent<Rigidbody> ();
		die.AddComponent<BoxCollider> ();
		Dice dice = die.AddComponent<Dice> ();
		die.AddComponent<AudioSource> ();
		SoundFX sound = die.AddComponent<SoundFX> ();
		sound.sfx = Clip ("DiceHit");
		sound.impactLimit = 0.2f;
		sound.defaultVolume = 1;
		for (int i = 1; i <= faces; i++) {
			GameObject side = Obj ("Side" + i, die.transform);
			side.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
			side.AddComponent<BoxCollider> ().isTrigger = true;
			SideDetector detector = side.AddComponent<SideDetector> ();
			detector.sideNr = i;
			detector.dice = dice;
		}
		return die;
	}

	/// <summary>
	/// A dice controller above its own table tagged "Dice Table", with the given prefabs.
	/// </summary>
	public static DiceController DiceOnTable (string name, Vector3 position, GameObject receiver, int[] faces, int colors) {
		GameObject table = Obj (name + "Table", null, position + new Vector3 (15, -5, 0));
		table.tag = "Dice Table";
		table.transform.localScale = new Vector3 (40, 1, 40);
		table.AddComponent<BoxCollider> ();
		DiceController controller = Obj (name, null, position).AddComponent<DiceController> ();
		controller.receiver = receiver;
		controller.dicePrefabs = new GameObject[faces.Length];
		for (int i = 0; i < faces.Length; i++)
			controller.dicePrefabs [i] = Die ("Dice" + i, faces [i], controller.transform);
		controller.materials = new Material[colors];
		for (int i = 0; i < colors; i++)
			controller.materials [i] = Blank ("DiceColor" + i);
		return controller;
	}
}
