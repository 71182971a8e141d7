/*
 * Loads saved game settings into the start screen controls and keeps GameManager and PlayerPrefs
 * in step with them. Start sets each control from PlayerPrefs, falling back to the default set on
 * the control. Update copies any changed value back each frame.
 */
using UnityEngine;

public class StartMenuScript : MonoBehaviour
{
	public SliderScript numberOfPlayers;
	public SliderScript hardness;
	public CheckBoxScript rentInJail;
	
	void Start() {
		GameMenuController.instance.popups.gameUI.SetActive(false);
		TimerUtil.release();
		numberOfPlayers.defaultValue = PlayerPrefs.GetInt("numberOfPlayers", numberOfPlayers.defaultValue);
		hardness.defaultValue = PlayerPrefs.GetInt("hardness", hardness.defaultValue);
		// The boolean is stored as 1 or 0, and any saved value above zero reads back as true.
		rentInJail.defaultValue = PlayerPrefs.GetInt("rentInJail", rentInJail.defaultValue ? 1 : 0) > 0;
		numberOfPlayers.setup();
		hardness.setup();
		rentInJail.setup();
	}
	
	void Update()
	{
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "StartMenu_StartButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.startMenu.SetActive(false);
			GameMenuController.instance.popups.queueMenu.SetActive(true);
			break;
		}
		
		// Writing only when a value differs avoids saving preferences on every frame.
		if (GameManager.instance.numberOfPlayers != numberOfPlayers.getValue()) {
			GameManager.instance.numberOfPlayers = numberOfPlayers.getValue();
			PlayerPrefs.SetInt("numberOfPlayers", GameManager.instance.numberOfPlayers);
		}
		
		if (GameManager.instance.hardness != hardness.getValue()) {
			GameManager.instance.hardness = hardness.getValue();
			PlayerPrefs.SetInt("hardness", GameManager.instance.hardness);
		}
		
		if (GameManager.instance.rentInJail != rentInJail.getValue()) {
			GameManager.instance.rentInJail = rentInJail.getValue();
			PlayerPrefs.SetInt("rentInJail", GameManager.instance.rentInJail ? 1 : 0);
		}
	}
}
