/*
 * Pauses the game timer while this popup is enabled and releases it on disable. Update handles
 * resume, starting a new game by reloading the game scene, and quitting.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	void OnEnable() {
		// Pairing pause here with release in OnDisable keeps the timer from staying paused once
		// the popup is hidden.
		TimerUtil.pause();
	}
	
	void OnDisable() {
		TimerUtil.release();
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "PauseMenu_ResumeButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			GameMenuController.instance.popups.pauseMenu.SetActive(false);
			break;
		case "PauseMenu_NewGameButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			Application.LoadLevel("game");
			break;
		case "PauseMenu_QuitButton":		
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			Application.Quit();
			break;
		}	
	}
}
