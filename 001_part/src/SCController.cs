/*
 * Runs the dice selection screen: ShowDice rows call AddDice, SubtractDice and ColorCode to build
 * counts and colors for each type, and Roll hides the menu, switches cameras and hands every type
 * with dice to the DiceController.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SCController : MonoBehaviour {
	public int diceX; //total number of dice
	/// <summary>
	/// Indexed by dice type 0 to 9; a type outside that range throws.
	/// </summary>
	int[] diceCount = new int[10]; //each element represents dice type, value represents number of dice of that type
	int total; 
	int rollCount;
	public GameObject selectionMenu;
	public Text totalUI;
	public GameObject cameraSelect;
	public GameObject cameraRoll;
	public MouseOrbit rollCamera;
	public int[] colorCodes;
	public DiceController diceController;
	public GameObject rollButtons;

	public void ChangeScene(int scene) {
		Application.LoadLevel(scene);
	}

	public void RollComplete(int total) {
		rollButtons.SetActive (true);
	}

	public void Reroll() {
		// Counts and colors are kept, so Roll refills the controller with the same dice.
		rollCount = 0;
		diceController.Reset ();
		rollCamera.Reset ();
		Roll ();
	}

	public void Reselect() {
		// Reloading the scene clears all counts back to zero.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ColorCode(int diceType, int color) {
		colorCodes [diceType] = color;
	}

	public void AddDice(int diceType) {
		diceCount [diceType]++;
		diceX++;
		totalUI.text = diceX.ToString ();
	}

	public void SubtractDice(int diceType) {
		diceCount [diceType]--;
		diceX--;
		totalUI.text = diceX.ToString ();
	}

	public void Roll() {
		// With no dice chosen nothing happens and the menu stays up.
		if (diceX > 0) {
			selectionMenu.SetActive (false);
			cameraSelect.SetActive (false);
			cameraRoll.SetActive (true);

			for (int x = 0; x < 10; x++) {
				if (diceCount [x] > 0)
					diceController.AddDice (x, colorCodes [x], diceCount [x]);
			}
			diceController.Roll ();
		}
	}
}
