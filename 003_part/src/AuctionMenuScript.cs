/*
 * Runs an auction for the current land on two pages: page one takes the human's bid through
 * moneyInput, and page two plays out a timed bidding sequence. OnEnable resets the bid state and
 * fills the labels. Update reacts to the button name left in InputManager.clickedButton, fills
 * maxBids with each player's ceiling and starts the auction coroutine. The coroutine raises the
 * leading bid until the bidding ends, then applyWinner shows the result and the finish button,
 * whose click charges the winner and ends the turn.
 */
using UnityEngine;
using System.Collections;

public class AuctionMenuScript : MonoBehaviour {
	public GameObject page1;
	public GameObject page2;

	public MoneyInputScript moneyInput;
	public TextMesh[] landNames;
	public MeshRenderer[] popupImages;

	public TextMesh[] currentBidColorTexts;
	public TextMesh currentBidPlayerName;
	public TextMesh currentBidPrice;
	public TextMesh winnerName;
	public GameObject finishButton;

	public PriceDetailsScript priceDetails;

	private bool dotExists;
	/// <summary>
	/// The leading bid so far; -1 and 0 mean no bid yet, and applyWinner and the finish handler
	/// test only currentMaxBidValue &gt; 0.
	/// </summary>
	private int currentMaxBidderId;
	private int currentMaxBidValue;

	/// <summary>
	/// The highest amount each player id will pay; the auction never raises a player's bid above
	/// their entry.
	/// </summary>
	private int[] maxBids;
	
	void Start () {
		
	}

	void OnEnable () {
		dotExists = false;
		currentMaxBidderId = -1;
		currentMaxBidValue = 0;
		maxBids = new int[4];
		
		page1.SetActive (true);
		moneyInput.setup ();
		page2.SetActive (false);
		
		for (int i = 0; i < popupImages.Length; i++) {
			popupImages [i].material = LandsController.getCurrentLand ().popupImage;
		}
		
		if (LandsController.getCurrentLand ().type == LandScript.LandType.Land) {
			for (int i = 0; i < landNames.Length; i++) {
				landNames [i].text = LandsController.getCurrentLand ().title;	
			}
		} else {
			for (int i = 0; i < landNames.Length; i++) {
				landNames [i].text = string.Empty;	
			}	
		}
		
		currentBidPlayerName.text = string.Empty;
		finishButton.SetActive (false);

		priceDetails.setup (LandsController.getCurrentLand ());
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		case "AuctionMenu_SubmitButton":
			// Clearing the shared click name makes each click handled once.
			InputManager.clickedButton = null;
			// A bid the human can afford is accepted, and so is zero, which acts as a pass;
			// anything else plays the fail sound and stays on page one.
			if ((PawnController.getPlayer (PawnController.humanId).getModel ().getCash () >= moneyInput.getInputMoney ()) 
				|| (moneyInput.getInputMoney () == 0)) {
				SoundEffects.playSound (SoundEffects.instance.buttonClick);
				
				for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
					if (i == PawnController.humanId) {
						maxBids [PawnController.humanId] = moneyInput.getInputMoney ();
						Debug.Log ("player bid: " + maxBids [PawnController.humanId]);
					} else {
						// Bankrupt pawns get a ceiling of 0, so they never enter a bid.
						if (PawnController.instance.pawns [i].getModel ().isBankrupt) {
							maxBids [i] = 0;	
						} else {
							maxBids [i] = PawnController.instance.pawns [i].getModel ().getAuctionMaxBid ();
						}
					}	
				}
				
				page1.SetActive (false);
				page2.SetActive (true);
				
				for (int i = 0; i < currentBidColorTexts.Length; i++) {
					currentBidColorTexts [i].text = string.Empty;
				}
				
				winnerName.text = "-";
				winnerName.color = Color.white;
				
				StartCoroutine ("auction");
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);	
			}
			
			break;

		case "AuctionMenu_DeclineButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			
			for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
				if (i == PawnController.humanId) {
					maxBids [PawnController.humanId] = 0;
				} else {
					maxBids [i] = PawnController.instance.pawns [i].getModel ().getAuctionMaxBid ();
				}
			}
			
			page1.SetActive (false);
			page2.SetActive (true);
			
			for (int i = 0; i < currentBidColorTexts.Length; i++) {
				currentBidColorTexts [i].text = string.Empty;
			}
			
			winnerName.text = "-";
			winnerName.color = Color.white;
			
			StartCoroutine ("auction");
			
			break;
		case "AuctionMenu_FinishButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.auctionMenu.SetActive (false);
			// A value of zero means nobody bid, so nothing is bought and the turn ends after the
			// shorter delay.
			if (currentMaxBidValue > 0) {
				PawnController.instance.pawns [currentMaxBidderId].getModel ().buy (currentMaxBidValue);
				PawnController.instance.Invoke ("turnCompleted", 1.5f);
			} else {
				PawnController.instance.Invoke ("turnCompleted", 0.5f);
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Each round walks the players in id order, and a player bids when their ceiling is above the
	/// current bid and they are not already leading. The new bid is random between current+100 and
	/// current+1000 (current+300 in round 0), with each end clamped to the player's ceiling; for
	/// example, current 500, ceiling 2000 and round 3 give Random.Range(600, 1500). Each bid waits
	/// one second.
	/// </summary>
	private IEnumerator auction () {
		int bidRound = 0;
		int biddersCount = 0;

		while (bidRound < 20) {
			for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
				
				if (currentMaxBidValue < maxBids [i] && currentMaxBidderId != i) {
					SoundEffects.playSound (SoundEffects.instance.buttonClick);
					int minParam = 100;
					int maxParam = 1000;
					
					if (bidRound == 0) {
						maxParam = 300;	
					}
					
					int tmpMaxBid = ((currentMaxBidValue + maxParam) > maxBids [i] ? maxBids [i] : (currentMaxBidValue + maxParam));
					int tmpMinBid = ((currentMaxBidValue + minParam) > maxBids [i] ? maxBids [i] : (currentMaxBidValue + minParam));
					
					currentMaxBidValue = Random.Range (tmpMinBid, tmpMaxBid);
					currentMaxBidderId = i;
					currentBidPlayerName.text = PawnController.instance.pawns [i].getModel ().playerName;
					currentBidPrice.text = StringFormatter.formatMoney (currentMaxBidValue);
					
					for (int j = 0; j < currentBidColorTexts.Length; j++) {
						currentBidColorTexts [j].color = PawnController.instance.colors [i];
					}
					
					biddersCount ++;
					
					yield return new WaitForSeconds (1f);
				}
			}
			
			// biddersCount is not reset between rounds, so this early finish happens only when
			// nobody bid in round 0; otherwise rounds without bids pass with no wait until 20 are
			// done.
			if (biddersCount == 0) {
				applyWinner ();
				
				yield return new WaitForSeconds (2f);
				
				yield break;
			}
			
			bidRound ++;
		}
		
		// After 20 rounds, whoever leads at that point wins.
		if (bidRound >= 20) {
			Debug.Log ("bidRound: " + bidRound);
			applyWinner ();
			yield return new WaitForSeconds (1f);
			yield break;
		}
	}
	
	/// <summary>
	/// Shows the leader's name in their pawn colour, or a dash when no bid was made, then reveals
	/// the finish button that commits the result.
	/// </summary>
	private void applyWinner () {
		if (currentMaxBidValue > 0) {
			winnerName.text = PawnController.instance.pawns [currentMaxBidderId].getModel ().playerName;
			winnerName.color = PawnController.instance.colors [currentMaxBidderId];
		} else {
			winnerName.text = " - ";
			winnerName.color = Color.white;
		}
		
		finishButton.SetActive (true);
	}
}
