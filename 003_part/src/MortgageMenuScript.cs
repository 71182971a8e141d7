/*
 * Shows the mortgage or unmortgage amount for a space chosen through the static setup, which must
 * run before the popup is enabled. OnEnable uses isMortgaged to pick which of the two action
 * buttons appears. Update applies the chosen action on the current player's model.
 */
using UnityEngine;

public class MortgageMenuScript : MonoBehaviour
{
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;
	public TextMesh mortgagePrice;
	public GameObject mortgageButton;
	public GameObject unmortageButton;
	private static LandScript currentLand;
	
	public static void setup(int landId) {
		MortgageMenuScript.currentLand = LandsController.instance.landObjects[landId];
	}
	
	void OnEnable() {
	
		popupImageMeshRenderer.material = currentLand.popupImage;
		
		title.text = currentLand.title;
		// A mortgaged space shows its unmortgage price and an unmortgaged one shows its mortgage
		// value, matching the single action button made visible.
		if (currentLand.isMortgaged) {
			mortgagePrice.text = StringFormatter.formatMoney(currentLand.getUnmortgagePrice());
			unmortageButton.SetActive(true);
			mortgageButton.SetActive(false);
		} else {
			mortgagePrice.text = StringFormatter.formatMoney(currentLand.getMortgageValue());
			unmortageButton.SetActive(false);
			mortgageButton.SetActive(true);
		}
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "MortgageMenu_CloseButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.mortgageMenu.SetActive(false);
			break;
		case "MortgageMenu_MortgageButton":	
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			PawnController.getCurrentPlayer().getModel().mortgage(currentLand.id);
			GameMenuController.instance.popups.mortgageMenu.SetActive(false);
			break;
		case "MortgageMenu_UnmortgageButton":
			InputManager.clickedButton = null;
			// Unmortgaging needs cash at least equal to the price. Otherwise a fail sound plays
			// and the popup stays open.
			if (PawnController.getCurrentPlayer().getModel().getCash() >= currentLand.getUnmortgagePrice()) {
				SoundEffects.playSound(SoundEffects.instance.buttonClick);
				PawnController.getCurrentPlayer().getModel().unmortgage(currentLand.id);
				GameMenuController.instance.popups.mortgageMenu.SetActive(false);
			} else {
				SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
			}
			break;
		}	
	}
}
