/*
 * Shows the purchase popup for the board space where the current player stands, and acts on its
 * three buttons. OnEnable sets the title and shows the price panel that matches the space type.
 * Update reads the shared InputManager.clickedButton name each frame. Buying checks cash against
 * the price, closes the popup, calls buy and ends the turn. Auction opens the auction popup and
 * does not end the turn.
 */
using UnityEngine;

public class BuyMenuScript : MonoBehaviour
{
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;
	public PriceDetailsScript landPriceDetails;
	public PriceDetailsScript transportPriceDetails;
	public PriceDetailsScript companyPriceDetails;
	
	void Start() {
		
	}
	
	void OnEnable() {
		popupImageMeshRenderer.material = LandsController.getCurrentLand().popupImage;
		LandScript land = LandsController.getCurrentLand();
		
		if (land.type == LandScript.LandType.Land) {
			this.title.text = land.title;
		} else {
			this.title.text = string.Empty;
		}
		// All three panels are hidden first so a panel from an earlier space of another type does
		// not stay on screen. A type other than these three shows no panel.
		landPriceDetails.gameObject.SetActive(false);
		companyPriceDetails.gameObject.SetActive(false);
		transportPriceDetails.gameObject.SetActive(false);
		if (land.type == LandScript.LandType.Land) {
			landPriceDetails.gameObject.SetActive(true);
			landPriceDetails.setup(land);
		} else if (land.type == LandScript.LandType.Company) {
			companyPriceDetails.gameObject.SetActive(true);
			companyPriceDetails.setup(land);
		} else if (land.type == LandScript.LandType.Transport) {
			transportPriceDetails.gameObject.SetActive(true);
			transportPriceDetails.setup(land);
		}
		
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "BuyMenu_BuyButton":
			// Clearing the shared button name consumes the click so it is handled once, even when
			// the purchase is refused.
			InputManager.clickedButton = null;
			if (PawnController.getCurrentPlayer().getModel().getCash() >= LandsController.getCurrentLand().price) {
				SoundEffects.playSound(SoundEffects.instance.buttonClick);
				GameMenuController.instance.popups.buyMenu.SetActive(false);
				PawnController.getCurrentPlayer().getModel().buy();
				PawnController.instance.turnCompleted();
			} else {
				SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
			}
			break;
		case "BuyMenu_AuctionButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.buyMenu.SetActive(false);
			GameMenuController.instance.popups.auctionMenu.SetActive(true);
			break;
		case "BuyMenu_DontBuyButton":	
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.buyMenu.SetActive(false);
			PawnController.instance.turnCompleted();
			break;
		}
		
	}
}
