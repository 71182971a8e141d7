/*
 * Shows which player went bankrupt and pauses the game timer until the OK button closes the popup.
 * setup must be called with the player id before the popup is enabled, because OnEnable reads the
 * static playerId to pick the pawn material, colour and name.
 */
using UnityEngine;

public class BankruptMenuScript : MonoBehaviour {
	public TextMesh playerName;
	public MeshRenderer pawn;
	
	private static int playerId;

	public static void setup (int playerIdParam) {
		playerId = playerIdParam;
	}

	void OnEnable () {
		pawn.material = PawnController.instance.materials [playerId];
		playerName.color = PawnController.instance.colors [playerId];
		playerName.text = PawnController.getPlayer (playerId).getModel ().playerName;
		
		TimerUtil.pause ();
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		case "BankruptMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			// Releases the pause taken in OnEnable.
			TimerUtil.release ();
			GameMenuController.instance.popups.bankruptMenu.SetActive (false);
			break;
		default:
			break;
		}
	}
}
