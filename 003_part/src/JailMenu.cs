/*
 * Offers a jailed player the ways out of jail and carries out the chosen one. OnEnable decides
 * which buttons appear, based on the player's cash and whether they hold a jail card. Update
 * handles the click. Paying or using a card frees the player and continues with doNextRoll, while
 * rolling hands control to PawnController.Roll.
 */
using UnityEngine;

public class JailMenu : MonoBehaviour
{
	public GameObject payButton;
	public GameObject useCardButton;
	
	
	void OnEnable() {
		AbstractPlayer player = PawnController.getCurrentPlayer().getModel();
	
		// The pay button is hidden when cash is below 500. For example, a player with 499 sees
		// only the roll option, plus the card option if they hold a card.
		if (player.getCash() < 500) {
			payButton.SetActive(false);
		} else {
			payButton.SetActive(true);
		}
		
		if (player.hasJailCard()) {
			useCardButton.SetActive(true);
		} else {
			useCardButton.SetActive(false);
		}
	}
	
	void Update()
	{
		string btnName = InputManager.clickedButton;
		switch(btnName) {
		case "JailMenu_PayButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.jailMenu.SetActive(false);
			PawnController.getCurrentPlayer().getModel().addCash(-LandsController.getCurrentLand().tax);
			PawnController.getCurrentPlayer().getModel().setInJail(false);
			PawnController.instance.doNextRoll();
			break;
		case "JailMenu_RollButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.jailMenu.SetActive(false);
			PawnController.instance.Roll();
			break;
		case "JailMenu_UseCardButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.jailMenu.SetActive(false);
			PawnController.getCurrentPlayer().getModel().useJailCard();
			PawnController.getCurrentPlayer().getModel().setInJail(false);
			PawnController.instance.doNextRoll();
			break;
		}
	}
}
