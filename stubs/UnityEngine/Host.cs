// Part of a stand-in for the Unity engine: the host's side (scenes, frames, input, what was shown).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		// Set by Application.Quit.
		public static bool quitRequested;

		// Destroys every object at once and clears scenes, input, labels, time and the frame rate;
		// Random is seeded with the seed.
		public static void Reset(int seed) => Engine.Reset(seed);

		// Index = order added.
		public static void AddScene(string name, Action build) => Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));

		// The index for a scene name or a number string, -1 if none.
		public static int SceneIndex(string nameOrIndex) {
			int index = Engine.scenes.FindIndex(s => s.Key == nameOrIndex);
			if (index < 0 && int.TryParse(nameOrIndex, out int number) && number >= 0 && number < Engine.scenes.Count) index = number;
			return index;
		}

		// Loads now: objects not kept go, the builder runs, then Awake/OnEnable for the active objects.
		public static void LoadScene(int index) {
			if (index < 0 || index >= Engine.scenes.Count) throw new ArgumentOutOfRangeException(nameof(index));
			Engine.LoadNow(index);
		}

		// One frame; when a script loaded a scene in it, the new scene's first frame (its Start)
		// runs too, as the player does before the scene takes input.
		public static void Frame() {
			if (Engine.Frame()) Engine.Frame();
		}

		// Frames for that much game time at 1/targetFrameRate each (timeScale aside, so it ends while paused).
		public static void Wait(float seconds) {
			int frames = (int)Math.Ceiling(seconds / Engine.FrameLength - 1e-4);
			for (int i = 0; i < frames; i++)
				Frame();
		}

		// Input for the next frame only.
		public static void Touch(Vector2 screenPoint) => Input.AddTouch(screenPoint);
		public static void KeyDown(KeyCode key) => Input.AddKey(key);
		public static void Axis(string name, float value) => Input.SetAxis(name, value);

		// Live objects in creation order.
		public static IEnumerable<GameObject> Objects => Engine.objects.FindAll(o => !o.destroyed);

		// The last frame's GUI labels: (owner name, text).
		public static List<KeyValuePair<string, string>> GuiLabels => Engine.guiLabels;
	}
}
