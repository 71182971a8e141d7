/*
 * Shows the popup for Chance, Chest, Tax and Parking spaces and applies the space's effect when
 * the player presses OK. For Chance and Chest spaces, OnEnable draws a card and keeps it in
 * currentCard. Update later passes that card to ChanceController.useCard, so the card shown is the
 * card applied. Tax and Parking change the player's cash in Update when OK is pressed, not when
 * the popup opens.
 */
using UnityEngine;

public class InfoMenuScript : MonoBehaviour
{
	public MeshRenderer popupImage;
	public TextMesh playerName;
	public TextMesh title;
	public TextMesh message;
	public TextMesh message2;
	private Color defaultColor;
	private ChanceController.Card currentCard;
	
	void Awake() {
		// The message colour set in the scene is saved once so each OnEnable can reset both
		// messages before a card recolours them.
		this.defaultColor = this.message.color;
	}
	
	void OnEnable() {
		AbstractPlayer player = PawnController.getCurrentPlayer().getModel();
		LandScript land = LandsController.getCurrentLand();
		
		
		this.playerName.text = player.playerName;
		this.playerName.color = PawnController.instance.colors[player.getId()];
		message.color = defaultColor;
		message2.color = defaultColor;
		
		if (LandsController.getCurrentLand().type == LandScript.LandType.Chance) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			this.currentCard = ChanceController.takeRandomChanceCard();
			title.text = "Chance";
			this.popupImage.material = land.popupImage;
			this.message.text = currentCard.text;
			this.message2.text = currentCard.text2;
			// Negative cards turn the text red and positive cards turn it green. A card with
			// neither flag keeps the default colour restored above.
			if (currentCard.isNegative) {
				message.color = Color.red;
				message2.color = Color.red;
			} else if (currentCard.isPositive) {
				message.color = Color.green;
				message2.color = Color.green;
			}
		} else if (LandsController.getCurrentLand().type == LandScript.LandType.Chest) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			this.currentCard = ChanceController.takeRandomChestCard();
			title.text = "Chest";
			this.popupImage.material = land.popupImage;
			this.message.text = currentCard.text;
			this.message2.text = currentCard.text2;
			if (currentCard.isNegative) {
				message.color = Color.red;
				message2.color = Color.red;
			} else if (currentCard.isPositive) {
				message.color = Color.green;
				message2.color = Color.green;
			}
		} else if (LandsController.getCurrentLand().type == LandScript.LandType.Tax) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			title.text = land.title;
			this.popupImage.material = land.popupImage;
			this.message.text = string.Empty;
			this.message2.text = string.Empty;
		} else if (LandsController.getCurrentLand().type == LandScript.LandType.Parking) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			title.text = "Parking";
			this.popupImage.material = land.popupImage;
			this.message.text = string.Empty;
			this.message2.text = string.Empty;
		}
	}
	
	void Update()
	{
		string btnName = InputManager.clickedButton;
		switch(btnName) {
		case "ChanceMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			GameMenuController.instance.popups.infoMenu.SetActive(false);
			if (LandsController.getCurrentLand().type == LandScript.LandType.Chance || LandsController.getCurrentLand().type == LandScript.LandType.Chest) {
				ChanceController.useCard(this.currentCard);
				// Go-to-jail and move cards skip turnCompleted here. For every other card the turn
				// ends right after useCard.
				if (!this.currentCard.goToJailCard && !this.currentCard.moveCard) {
					PawnController.instance.turnCompleted();
				}
			} else if (LandsController.getCurrentLand().type == LandScript.LandType.Tax) {
				// Tax is charged by passing its negated amount to addCash. For example, a tax of
				// 200 becomes addCash(-200).
				PawnController.getCurrentPlayer().getModel().addCash(-LandsController.getCurrentLand().tax);
				PawnController.instance.turnCompleted();
			} else if (LandsController.getCurrentLand().type == LandScript.LandType.Parking) {
				PawnController.getCurrentPlayer().getModel().addCash(LandsController.getCurrentLand().bonus);
				PawnController.instance.turnCompleted();
			} else {
				PawnController.instance.turnCompleted();
			}
			break;
		}
	}
}
