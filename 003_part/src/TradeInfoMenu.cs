/*
 * Shows the contents of a trade offer with a success sound and applies the offer when the player
 * confirms. The static setup must store the offer before the popup is enabled. For each side,
 * OnEnable lists the cash if it is above zero, followed by the titles of that side's cards.
 * Pressing OK releases the timer and calls offer.apply.
 */
using UnityEngine;

public class TradeInfoMenu : MonoBehaviour {
	public TextMesh aTitle;
	public TextMesh bTitle;
	
	public TextMesh aCash;
	public TextMesh bCash;
	
	public Transform leftPanel;
	public Transform rightPanel;
	
	private AbstractPlayer aPlayer;
	private AbstractPlayer bPlayer;
	private static TradeOffer offer;
	
	
	void Start() {
	
	}
	
	void OnEnable() {
		SoundEffects.playSound(SoundEffects.instance.tradeSuccess);
	
		aTitle.text = PawnController.getPlayer(offer.getAId()).getModel().playerName;
		bTitle.text = PawnController.getPlayer(offer.getBId()).getModel().playerName;
		
		aTitle.color = PawnController.instance.colors[offer.getAId()];
		bTitle.color = PawnController.instance.colors[offer.getBId()];
		
		// Zero or negative cash is left out, so the column starts with the first card title
		// instead of an empty amount.
		if (offer.getCash(offer.getAId()) > 0) {
			aCash.text = StringFormatter.formatMoney(offer.getCash(offer.getAId())) + "\n\n";
		} else {
			aCash.text = string.Empty;
		}
		
		if (offer.getCash(offer.getBId()) > 0) {
			bCash.text = StringFormatter.formatMoney(offer.getCash(offer.getBId())) + "\n\n";
		} else {
			bCash.text = string.Empty;
		}
		
		// Card titles are added after the cash line in the same text mesh, each followed by a
		// blank line.
		int[] keys = offer.getCardIdsArray(offer.getAId());
		
		for(int i = 0; i < keys.Length; i++) {
			aCash.text += LandsController.getLand(keys[i]).title + "\n\n";
		}
		
		keys = offer.getCardIdsArray(offer.getBId());
		for(int i = 0; i < keys.Length; i++) {
			bCash.text += LandsController.getLand(keys[i]).title + "\n\n";
		}
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "TradeInfoMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			GameMenuController.instance.popups.tradeInfoMenu.SetActive(false);
			TimerUtil.release();
			offer.apply();
			break;
		}	
	}
	
	public static void setup(TradeOffer offer) {
		TradeInfoMenu.offer = offer;
	}
}
