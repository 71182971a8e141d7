/*
 * Computer player that acts on its own and schedules turnCompleted on PawnController with short
 * delays so its moves can be seen. Land actions buy, pay or draw cards directly. End-of-turn
 * business moves, trade answers and auction bids are passed to a new BusinessConsultant built for
 * this player's id.
 */
using System;
using UnityEngine;

public class RobotPlayer : AbstractPlayer
{
	public RobotPlayer ()
	{

	}

	public override void doLandAction (int landId)
	{
		float delaySecond = 0.7f;
		LandScript land = LandsController.instance.landObjects [landId];

		if (land.type == LandScript.LandType.Land || land.type == LandScript.LandType.Transport || land.type == LandScript.LandType.Company) {
			if (land.ownerId == -1) {
				// Buys only when cash is strictly above the price; otherwise the land goes to the
				// auction menu.
				if (getCash () > land.price) {
					delaySecond = 2f;
					buy ();
					PawnController.instance.Invoke ("turnCompleted", delaySecond);
				} else {
					GameMenuController.instance.popups.auctionMenu.SetActive (true);
				}

			} else {
				// This branch also covers the robot's own land, where payRent returns without
				// charging.
				payRent (land); // robot pay rent
				PawnController.instance.Invoke ("turnCompleted", delaySecond);
			}
		} else if (land.type == LandScript.LandType.Tax) {
			GameMenuController.showMiniInfo (land.title);
			addCash (-land.tax);
			PawnController.instance.Invoke ("turnCompleted", delaySecond);
		} else if (land.type == LandScript.LandType.Parking) {
			addCash (land.bonus);
			PawnController.instance.Invoke ("turnCompleted", delaySecond);
		} else if (land.type == LandScript.LandType.Chest || land.type == LandScript.LandType.Chance) {
			SoundEffects.playSound (SoundEffects.instance.chance);

			ChanceController.Card card; 
			string type;
			if (land.type == LandScript.LandType.Chest) {
				card = ChanceController.takeRandomChestCard ();
				type = "Chest: ";
			} else {
				card = ChanceController.takeRandomChanceCard ();
				type = "Chance: ";
			}

			ChanceController.useCard (card);

			// Ordinary cards complete the turn after 1.8 seconds. Move and go-to-jail cards
			// schedule no completion here.
			if (!card.moveCard && !card.goToJailCard) {
				GameMenuController.instance.miniInfo.showInfo (type + card.text + "\n" + card.text2, Color.black, 2.8f);
				PawnController.instance.Invoke ("turnCompleted", 1.8f);
			} else {
				GameMenuController.instance.miniInfo.showInfo (type + card.text + "\n" + card.text2, Color.black, 4.0f);
			}
		} else if (land.type == LandScript.LandType.GoToJail) {
			// The jail move completes the turn when the pawn reaches the jail.
			PawnController.getPlayer (id).StartCoroutine ("goToJail");
			setInJail (true);
		} else {
			PawnController.instance.Invoke ("turnCompleted", delaySecond);
		}
	}

	public override float doTurnFinishActions ()
	{
		BusinessConsultant consult = new BusinessConsultant (id);
		BusinessConsultant.Strategy[] strategies = consult.getStrategies ();
		// Strategies run in the order getStrategies returns them, followed by a final unmortgage
		// check.
		foreach (BusinessConsultant.Strategy strategy in strategies) {
			switch (strategy) {
			case BusinessConsultant.Strategy.MORTGAGE:
				consult.doMortgage ();
				break;
			case BusinessConsultant.Strategy.BUY_FOR_MONOPOLY:
				consult.tryBuyMonopolies ();
				break;
			case BusinessConsultant.Strategy.DEVELOP_MONOPOLY:
				consult.buyMoreHouses ();
				break;
			case BusinessConsultant.Strategy.BUY_COMPANY:
				consult.tryBuyCompany ();
				break;
			case BusinessConsultant.Strategy.BUY_TRANSPORT:
				consult.tryBuyTransport ();
				break;
			default:
				break;
			}
		}

		consult.checkToUnmortgage ();
		return 0;
	}

	public override TradeOffer.Answer reviewOffer (TradeOffer offer)
	{
		BusinessConsultant consult = new BusinessConsultant (id);
		return consult.reviewOffer (offer);
	}

	/// <summary>
	/// Uses a jail card first, then pays the fine stored as the tax of land 10 if cash exceeds
	/// 1000, and otherwise rolls. The first two release the robot before the next roll.
	/// </summary>
	public override void doJailAction ()
	{
		if (hasJailCard ()) {
			Debug.Log ("robot jail use card action");

			useJailCard ();
			setInJail (false);
			PawnController.instance.doNextRoll ();
		} else if (getCash () > 1000) {
			Debug.Log ("robot jail pay action");
			addCash (-LandsController.instance.landObjects [10].tax);
			setInJail (false);
			PawnController.instance.doNextRoll ();
		} else {
			PawnController.instance.Roll ();
		}
	}

	public override int getAuctionMaxBid ()
	{
		if (isBankrupt) {
			return 0;
		}
		BusinessConsultant consult = new BusinessConsultant (id);
		int landCost = consult.estimateOwnLand (LandsController.getCurrentLand ().id);
		// The bid comes from the consultant's estimate, and landCost / 10 is integer division.
		// With an estimate of 200, cash above 220 bids 200 plus Random.Range(0, 20), giving 200 to
		// 219, and cash from 101 to 220 bids 66 to 99. The half-of-cash bid applies only when cash
		// is at most half the estimate yet above 450.
		if (getCash () > landCost + Mathf.RoundToInt (landCost / 10)) {
			return landCost + UnityEngine.Random.Range (0, Mathf.RoundToInt (landCost / 10));
		} else if (getCash () > Mathf.RoundToInt (landCost / 2)) {
			return UnityEngine.Random.Range (Mathf.RoundToInt (landCost / 3), Mathf.RoundToInt (landCost / 2));
		} else if (getCash () > 450) {
			return UnityEngine.Random.Range (0, Mathf.RoundToInt (getCash () / 2));
		}
		return 0;
	}
}
