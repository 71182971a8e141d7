/*
 * Lets the current player add or remove buildings on one land and holds the change as a pending
 * delta until it is confirmed. setup stores the land statically before the popup is enabled. Each
 * buy or sell click adjusts houseCountChange, and updateHousePanel redraws the buildings, the
 * buttons and the amount to pay or receive. Only the close button commits the delta through
 * changeHouseCount; cancel drops it.
 */
using UnityEngine;

public class BuildMenuScript : MonoBehaviour {
	public GameObject buyHouseButton;
	public GameObject buyHotelButton;
	public GameObject sellButton;
	public GameObject closeButton;
	public TextMesh closeButtonText;
	public GameObject[] houses;
	public GameObject hotel;
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;

	public TextMesh totalLabel;
	public TextMesh totalValue;

	/// <summary>
	/// Pending change relative to currentLand.houseCount; a total of 5 is shown as a hotel.
	/// </summary>
	private int houseCountChange;
	private static LandScript currentLand;

	public PriceDetailsScript priceDetails;
	
	public static void setup (int landId) {
		currentLand = LandsController.instance.landObjects [landId];
	}

	void OnEnable () {
		houseCountChange = 0;
		
		totalLabel.text = string.Empty;
		totalValue.text = string.Empty;

		priceDetails.setup (currentLand);
		
		updateHousePanel ();
		popupImageMeshRenderer.material = currentLand.popupImage;
		
		title.text = currentLand.title;
		
		closeButton.SetActive (false);
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		case "BuildMenu_CloseButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			// The whole pending delta is applied in one call, here and nowhere else.
			PawnController.getCurrentPlayer ().getModel ().changeHouseCount (currentLand.id, houseCountChange);
			GameMenuController.instance.popups.buildMenu.SetActive (false);
			break;
		case "BuildMenu_CancelButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);	
			GameMenuController.instance.popups.buildMenu.SetActive (false);
			break;
		case "BuildMenu_BuyHouseButton":
			InputManager.clickedButton = null;
			// The increment is made first and undone if the price of the whole pending change
			// would leave cash below zero; for example, cash 300 and a price of -400 give -100, so
			// the house is refused.
			houseCountChange ++;
			
			if ((PawnController.getCurrentPlayer ().getModel ().getCash () + 
				PawnController.getCurrentPlayer ().getModel ().getChangeHouseCountPrice (currentLand.id, houseCountChange)) < 0) {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
				houseCountChange --;	
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);			
			}		
			
			updateHousePanel ();
			break;
		case "BuildMenu_BuyHotelButton":
			InputManager.clickedButton = null;
			// A hotel is the fifth step, so buying it is the same one-step increment and cash
			// check as a house.
			houseCountChange ++;
			
			if ((PawnController.getCurrentPlayer ().getModel ().getCash () + 
			    PawnController.getCurrentPlayer ().getModel ().getChangeHouseCountPrice (currentLand.id, houseCountChange)) < 0) {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
				houseCountChange --;	
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			}
			
			updateHousePanel ();
			
			break;
		case "BuildMenu_SellButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);

			// Sell has no cash check, and its button is hidden when the total is zero or less.
			houseCountChange --;

			updateHousePanel ();
			break;
		default:
			break;
		}
	}
	
	private void updateHousePanel () {
		// Total buildings is the stored count plus the pending delta. A total of 5 or more shows
		// the hotel and only sell. A total of 1-4 shows that many houses, with buy-hotel replacing
		// buy-house at 4. A total of 0 or less shows nothing and only buy-house.
		if ((currentLand.houseCount + houseCountChange) >= 5) { // hotel
			hideHouses ();
			hotel.SetActive (true);
			
			buyHouseButton.SetActive (false);
			buyHotelButton.SetActive (false);
			sellButton.SetActive (true);
		} else if (((currentLand.houseCount + houseCountChange) < 5) && ((currentLand.houseCount + houseCountChange) > 0)) { // 1-4 houses
			showHouses ();
			hotel.SetActive (false);
			
			if ((currentLand.houseCount + houseCountChange) == 4) {
				buyHouseButton.SetActive (false);
				buyHotelButton.SetActive (true);
				
			} else {
				buyHouseButton.SetActive (true);
				buyHotelButton.SetActive (false);
			}
			
			sellButton.SetActive (true);
		} else { // no buildings
			hideHouses ();
			hotel.SetActive (false);
			
			buyHouseButton.SetActive (true);
			buyHotelButton.SetActive (false);
			sellButton.SetActive (false);
		}
		
		// The price is signed: positive means the player receives money and negative means they
		// pay. Zero hides the close button, so a net-zero change cannot be committed.
		int totalCost = PawnController.getCurrentPlayer ().getModel ().getChangeHouseCountPrice (currentLand.id, houseCountChange);

		if (totalCost > 0) {
			totalLabel.text = "GET";
			totalValue.text = StringFormatter.formatMoney (totalCost);
			closeButtonText.text = "GET";
			closeButton.SetActive (true);
		} else if (totalCost < 0) {
			totalLabel.text = "PAY";
			totalValue.text = StringFormatter.formatMoney (totalCost * -1);
			closeButtonText.text = "PAY";
			closeButton.SetActive (true);
		} else {
			totalLabel.text = string.Empty;
			totalValue.text = string.Empty;
			closeButton.SetActive (false);
		}
	}
	
	private void showHouses () {
		// Turns on the first total-count house objects of the four and turns off the rest.
		for (int i = 0; i < 4; i++) {
			if (i < (currentLand.houseCount + houseCountChange)) {
				houses [i].SetActive (true);	
			} else {
				houses [i].SetActive (false);
			}
		}
	}
	
	private void hideHouses () {
		for (int i = 0; i < 4; i++) {
			houses [i].SetActive (false);
		}
	}
}
