/*
 * Shows details of any board space chosen by id and offers actions that depend on who owns it. The
 * static setup must run before the popup is enabled, because OnEnable reads the space that setup
 * stores in currentLand. OnEnable fills in the owner, title, image, mortgage overlay and price
 * panel. It then shows the trade, build and mortgage buttons according to whether the human player
 * owns the space. Update turns a click into opening the trade, mortgage or build popup, each
 * prepared through its own static setup with this space.
 */
using UnityEngine;

public class LandInfoMenu : MonoBehaviour
{
	public TextMesh ownerLabel;
	public TextMesh ownerName;
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;
	public PriceDetailsScript landPriceDetails;
	public PriceDetailsScript transportPriceDetails;
	public PriceDetailsScript companyPriceDetails;
	/// <summary>
	/// Static so setup can store the space without a component reference. It keeps its value until
	/// setup is called again.
	/// </summary>
	private static LandScript currentLand;
	public GameObject tradeButton;
	public GameObject mortgageButton;
	public GameObject buildButton;
	public GameObject mortgagedLayer;
	
	public static void setup(int landId) {
		LandInfoMenu.currentLand = LandsController.instance.landObjects[landId];
	}
	
	void OnEnable() {

		// A non-negative ownerId marks an owned space and indexes both the players and the colour
		// table. An unowned purchasable space shows a dash, and other spaces show no owner line.
		if (currentLand.ownerId >= 0) {
			this.ownerName.text = PawnController.getPlayer(currentLand.ownerId).getModel().playerName;
			this.ownerName.color = PawnController.instance.colors[currentLand.ownerId];
			this.ownerLabel.text = "Owner:";
			this.ownerLabel.color = PawnController.instance.colors[currentLand.ownerId];
		} else if (currentLand.type == LandScript.LandType.Land || currentLand.type == LandScript.LandType.Company || currentLand.type == LandScript.LandType.Transport) {
			this.ownerName.text = "-";
			this.ownerName.color = Color.white;
			this.ownerLabel.text = "Owner:";
			this.ownerLabel.color = Color.white;
		} else {
			this.ownerName.text = string.Empty;
			this.ownerName.color = Color.white;
			this.ownerLabel.text = string.Empty;
			this.ownerLabel.color = Color.white;
		}
		
		if (currentLand.type == LandScript.LandType.Land) {
			this.title.text = currentLand.title;
		} else if (currentLand.type == LandScript.LandType.Company || currentLand.type == LandScript.LandType.Transport) {
			this.title.text = string.Empty;
		} else {
			this.title.text = string.Empty;
			// For non-purchasable spaces the owner label is reused to show the space title,
			// overwriting the empty label set above.
			this.ownerLabel.text = currentLand.title;
		}
		
		if (currentLand.popupImage != null) {
			this.popupImageMeshRenderer.gameObject.SetActive(true);
			this.popupImageMeshRenderer.material = currentLand.popupImage;
		} else {
			this.popupImageMeshRenderer.gameObject.SetActive(false);
		}
		
		if (currentLand.isMortgaged) {
			mortgagedLayer.SetActive(true);
		} else {
			mortgagedLayer.SetActive(false);
		}
		
		// The mortgage button is reset to visible with its default caption so an earlier
		// UNMORTGAGE caption does not carry over. The ownership checks below then hide or relabel
		// it.
		this.mortgageButton.SetActive(true);
		this.mortgageButton.transform.GetComponentInChildren<TextMesh>().text = "MORTGAGE";
		
		// A human owner gets no trade button. Build appears only on an unmortgaged monopoly.
		// Mortgage is hidden while any house stands in the space's group, so a single house
		// anywhere in the group hides it.
		if (currentLand.ownerId == PawnController.humanId) {
			tradeButton.SetActive(false);
			if (LandsController.isUnmortgagedMonopoly(currentLand)) {
				this.buildButton.SetActive(true);
			} else {
				this.buildButton.SetActive(false);
			}
			if (LandsController.getHouseCountsByGroup(currentLand.group) > 0) {
				this.mortgageButton.SetActive(false);
			} else {
				this.mortgageButton.SetActive(true);
				if (currentLand.isMortgaged) {
					mortgageButton.GetComponentInChildren<TextMesh>().text = "UNMORTGAGE";
				}
			}
		} else {
			// An ownerId of -1 means nobody owns the space, so there is no one to trade with.
			if (currentLand.ownerId == -1) {
				this.tradeButton.SetActive(false);
			} else {
				this.tradeButton.SetActive(true);
			}
			this.mortgageButton.SetActive(false);
			this.buildButton.SetActive(false);
		}
		
		landPriceDetails.gameObject.SetActive(false);
		companyPriceDetails.gameObject.SetActive(false);
		transportPriceDetails.gameObject.SetActive(false);
		if (currentLand.type == LandScript.LandType.Land) {
			landPriceDetails.gameObject.SetActive(true);
			landPriceDetails.setup(currentLand);
		} else if (currentLand.type == LandScript.LandType.Company) {
			companyPriceDetails.gameObject.SetActive(true);
			companyPriceDetails.setup(currentLand);
		} else if (currentLand.type == LandScript.LandType.Transport) {
			transportPriceDetails.gameObject.SetActive(true);
			transportPriceDetails.setup(currentLand);
		}
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "LandInfoMenu_TradeButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.landInfoMenu.SetActive(false);
			// The offer goes from the human to the owner, with this space already placed on the
			// owner's side and used as both key and value.
			TradeOffer offer = new TradeOffer(PawnController.humanId, currentLand.ownerId);
			offer.getCards(currentLand.ownerId).Add(currentLand.id, currentLand.id);
			TradeMenuScript.setup(offer, PawnController.humanId);
			GameMenuController.instance.popups.tradeMenu.SetActive(true);
			break;
		case "LandInfoMenu_MortgageButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.landInfoMenu.SetActive(false);
			MortgageMenuScript.setup(currentLand.id);
			GameMenuController.instance.popups.mortgageMenu.SetActive(true);
			break;
		case "LandInfoMenu_BuildButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.landInfoMenu.SetActive(false);
			BuildMenuScript.setup(currentLand.id);
			GameMenuController.instance.popups.buildMenu.SetActive(true);
			break;
		case "LandInfoMenu_CloseButton":	
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.landInfoMenu.SetActive(false);
			break;
		}	
	}
}
