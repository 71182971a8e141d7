/*
 * Checks that GameSettings keeps its values in PlayerPrefs and that InputManager turns host
 * touches into its static click, hold and button flags. Launch with keepPrefs true reuses the same
 * preferences file, so a relaunch reads the values stored before it.
 */
using UnityEngine;
using Xunit;

public class PartTwoTests {
	[Fact]
	public void GameSettingsWriteTheDefaultsBackAndReadStoredValuesOnce () {
		Play.Launch ("BoardGame");
		// On a fresh preferences file the getters return LRButtons and KMH and also write them
		// back as strings.
		Assert.Equal (GameSettings.controlType.LRButtons, GameSettings.getControlType ());
		Assert.Equal (GameSettings.speedUnits.KMH, GameSettings.getSpeedUnits ());
		Assert.Equal ("LRButtons", PlayerPrefs.GetString ("ControlType"));
		Assert.Equal ("KMH", PlayerPrefs.GetString ("SpeedUnits"));
		GameSettings.setSpeedUnits (GameSettings.speedUnits.MPH);
		PlayerPrefs.SetString ("ControlType", "Gyro");
		// After the relaunch, GameSettings reads the stored Gyro and MPH. A later change to
		// ControlType is not seen, because the stored value is read only once.
		Play.Launch ("BoardGame", 1, true);
		Assert.Equal (GameSettings.controlType.Gyro, GameSettings.getControlType ());
		Assert.Equal (GameSettings.speedUnits.MPH, GameSettings.getSpeedUnits ());
		PlayerPrefs.SetString ("ControlType", "SWheel");
		Assert.Equal (GameSettings.controlType.Gyro, GameSettings.getControlType ());
	}

	/// <summary>
	/// Builds a box-collider object at x 1100 plus four per slot, so each touch target sits apart
	/// from the scene and from the other targets.
	/// </summary>
	static GameObject Touchable (string name, int slot) {
		GameObject go = Build.Obj (name, null, new Vector3 (1100 + slot * 4, -40, 0));
		go.transform.localScale = new Vector3 (3, 3, 1);
		go.AddComponent<BoxCollider> ();
		return go;
	}

	[Fact]
	public void InputManagerTurnsTouchesIntoClicksAndFlags () {
		Play.Launch ("game");
		Play.Run ("touch StartMenu_StartButton");
		Assert.Equal ("StartMenu_StartButton", InputManager.clickedHoldedObject);
		Assert.Equal (Play.Obj ("StartMenu_StartButton").transform.position.x, InputManager.clickedHoldedObjectPosition.x, 3);
		Assert.True (Play.Active ("QueueMenu"));
		// A clicked object stays held only briefly; after 0.1 seconds clickedHoldedObject is empty
		// again.
		Play.Run ("wait 0.1");
		Assert.Equal (string.Empty, InputManager.clickedHoldedObject);

		Touchable ("SwitchCamera", 0);
		Touchable ("Pause", 1);
		Touchable ("RefreshButton", 2);
		GameObject stick = Touchable ("Stick", 3);
		Play.Run ("touch SwitchCamera");
		Assert.True (InputManager.switchCamera);
		Play.Run ("touch Pause");
		Assert.True (InputManager.pause);
		Assert.Equal (string.Empty, InputManager.clickedButton);
		// A second Pause touch turns pause off, and after the RefreshButton touch refresh is set
		// while switchCamera is found false.
		Play.Run ("touch Pause", "touch RefreshButton");
		Assert.False (InputManager.pause);
		Assert.False (InputManager.switchCamera);
		Assert.True (InputManager.refresh);
		// The stick records its own y position as stickYPosition and becomes clickedButton rather
		// than a held object.
		Play.Run ("touch Stick 0");
		Assert.Equal (stick.transform.position.y, InputManager.stickYPosition, 3);
		Assert.Equal ("Stick", InputManager.clickedButton);
		Assert.Equal (string.Empty, InputManager.clickedHoldedObject);
	}
}
