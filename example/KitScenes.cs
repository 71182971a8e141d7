// Builds the dice kit's three demo scenes as their Unity scenes would hold them. Their UI buttons
// are `call` targets of the host (e.g. `call BGController Roll`). The kit's demos are desktop
// scenes: they run at 60 frames a second, as a desktop player does.
using UnityEngine;

/// <summary>
/// Each public method builds one demo scene from code: it sets the frame rate, creates the objects
/// through Build, and fills the fields that the controller and script components read.
/// Program.Start registers the three methods as scenes. Engine.LoadNow runs a builder with building
/// set, and only afterwards calls Awake and OnEnable on the active objects, so every field assigned
/// here is in place before any script's Awake runs. Objects that are deactivated during a build get
/// no Awake until they are activated.
/// </summary>
public static class KitScenes {
	/// <summary>
	/// BoardGame and TurnBased pass this one array object to Build.DiceOnTable; readonly fixes only
	/// the reference, so a write to an element changes it for every later call.
	/// </summary>
	static readonly int[] sixes = { 6, 6 };

	public static void BoardGame () {
		// Engine.FrameLength turns this into 1/60 s of Time.time per host frame; left at its reset
		// value of -1, each frame would advance 1/30 s.
		Application.targetFrameRate = 60;
		GameObject cameraObject = Build.Obj ("Main Camera", null, new Vector3 (5, 12, -6));
		cameraObject.transform.rotation = Quaternion.Euler (50, 0, 0);
		cameraObject.AddComponent<Camera> ();
		MouseOrbit orbit = cameraObject.AddComponent<MouseOrbit> ();
		orbit.defaultPos = cameraObject.transform.position;
		// Keep this in step with the Euler(50, 0, 0) rotation set above; defaultPos is read only
		// after the position has been set.
		orbit.defaultRot = new Vector3 (50, 0, 0);

		GameObject controllerObject = Build.Obj ("BGController", null);
		BGController controller = controllerObject.AddComponent<BGController> ();
		controller.diceType = 1;
		controller.howManyDice = 2;
		controller.diceController = Build.DiceOnTable ("DiceController", new Vector3 (20, 5, 0), controllerObject, sixes, 3);

		GameObject token = Build.Obj ("Token", null, new Vector3 (0, 0.5f, 0));
		token.AddComponent<MeshRenderer> ();
		controller.player = token.AddComponent<BGPlayer> ();

		GameObject board = Build.Obj ("Board", null, new Vector3 (5, 0, 5));
		// Engine.StepBodies rests falling bodies on this box: centred at (5, 0, 5) with scale 11 ×
		// 0.1 × 11, it covers x and z from -0.5 to 10.5 and has its top at y 0.05.
		board.transform.localScale = new Vector3 (11, 0.1f, 11);
		board.AddComponent<MeshRenderer> ();
		board.AddComponent<BoxCollider> ();
		board.AddComponent<BottomCollider> ().mouseOrbit = orbit;

		Build.Obj ("Rotate", null, new Vector3 (5, 3, 5)).AddComponent<Rotate> ().rotSpeedY = 30;
	}

	public static void TurnBased () {
		Application.targetFrameRate = 60;
		Build.Obj ("Main Camera", null, new Vector3 (0, 10, -10)).AddComponent<Camera> ();
		GameObject controllerObject = Build.Obj ("TBController", null);
		TBController controller = controllerObject.AddComponent<TBController> ();
		controller.curPlayer = 1;
		controller.btnRoll = Build.Obj ("RollButton", null);
		controller.btnReset = Build.Obj ("ResetButton", null);
		controller.actionDes = Build.UIText ("ActionText", null, string.Empty);
		controller.players = new TBPlayer[2];
		controller.diceController = new DiceController[2];
		// i = 0 gives Player1 with colorCode 0 and its dice at z 0; i = 1 gives Player2 with
		// colorCode 1 and its dice at z 60. playerNr is 1-based, while colorCode and both array
		// indices are 0-based.
		for (int i = 0; i < 2; i++) {
			TBPlayer player = Build.Obj ("Player" + (i + 1), null).AddComponent<TBPlayer> ();
			player.playerNr = i + 1;
			player.colorCode = i;
			player.hitPoints = 20;
			player.attackDiceType = 1;
			player.howManyAttackDice = 2;
			player.defenceDiceType = 1;
			player.howManyDefenceDice = 2;
			player.uiRoll = Build.UIText ("Player" + (i + 1) + "Roll", null, string.Empty);
			// The starting text matches hitPoints = 20 above; change both together.
			player.uiHitPoints = Build.UIText ("Player" + (i + 1) + "HitPoints", null, "20");
			player.diceController = Build.DiceOnTable ("DiceController" + (i + 1), new Vector3 (0, 5, i * 60), controllerObject, sixes, 2);
			controller.players [i] = player;
			controller.diceController [i] = player.diceController;
		}
	}

	public static void SelectRoll () {
		Application.targetFrameRate = 60;
		GameObject controllerObject = Build.Obj ("SCController", null);
		SCController controller = controllerObject.AddComponent<SCController> ();
		controller.selectionMenu = Build.Obj ("SelectionMenu", null);
		controller.totalUI = Build.UIText ("TotalText", controller.selectionMenu.transform, "0");
		controller.cameraSelect = Build.Obj ("SelectCamera", null, new Vector3 (0, 0, -10));
		controller.cameraSelect.AddComponent<Camera> ();
		controller.cameraRoll = Build.Obj ("RollCamera", null, new Vector3 (20, 15, -10));
		controller.cameraRoll.transform.rotation = Quaternion.Euler (45, 0, 0);
		controller.cameraRoll.AddComponent<Camera> ();
		controller.rollCamera = controller.cameraRoll.AddComponent<MouseOrbit> ();
		controller.rollCamera.defaultPos = controller.cameraRoll.transform.position;
		controller.rollCamera.defaultRot = new Vector3 (45, 0, 0);
		// ActivateAll skips inactive objects, so this MouseOrbit gets no Awake or OnEnable until
		// RollCamera is activated. Program's touch uses only cameras on active objects, so until
		// then every touch goes through SelectCamera.
		controller.cameraRoll.SetActive (false);
		controller.colorCodes = new int[10];
		controller.rollButtons = Build.Obj ("RollButtons", null);
		Build.Obj ("RerollButton", controller.rollButtons.transform);
		Build.Obj ("ReselectButton", controller.rollButtons.transform);
		// The two buttons are its children, so hiding the parent hides them as well.
		controller.rollButtons.SetActive (false);

		Material[] colors = new Material[5];
		for (int i = 0; i < colors.Length; i++)
			colors [i] = Build.Blank ("DiceColor" + i);
		// There are ten entries, so ShowDice i below gets diceType i in the range 0–9. colors is
		// the same Material[] object that diceController and every ShowDice hold.
		controller.diceController = Build.DiceOnTable ("DiceController", new Vector3 (5, 5, 0), controllerObject, new int[] { 4, 6, 8, 10, 12, 20, 6, 6, 6, 6 }, 0);
		controller.diceController.materials = colors;
		for (int i = 0; i < 10; i++) {
			GameObject shown = Build.Obj ("ShowDice" + i, controller.selectionMenu.transform, new Vector3 (i * 2, 0, 0));
			ShowDice showDice = shown.AddComponent<ShowDice> ();
			showDice.diceType = i;
			showDice.showDice = shown.AddComponent<MeshRenderer> ();
			showDice.materials = colors;
			showDice.dicecounter = Build.UIText ("ShowDice" + i + "Counter", shown.transform, ": 0");
			showDice.sCController = controller;
		}
	}
}
