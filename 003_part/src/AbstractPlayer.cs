/*
 * Tracks one player's cash, jail state, jail cards and owned property value, and carries out the
 * money and ownership side of buying, selling, building, mortgaging and paying rent on the board
 * array LandsController.instance.landObjects, indexed by land id. Cash changes go through addCash
 * and value changes go through addOwnedValue, and each of them refreshes the player's info panel.
 * Subclasses override the virtual hooks for landing, jail, trade review, auction bids and turn
 * end; the defaults here do nothing, refuse offers or return zero.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractPlayer
{
	protected int id;
	public string playerName;

	/// <summary>
	/// Starting money. addCash has no lower bound, so cash can go below zero.
	/// </summary>
	private int cash = 15000;
	private int ownedValue = 0;
	protected int currentPosition = 0;
	private bool inJail = false;
	private int jailTurnCount = 0;
	/// <summary>
	/// There are two slots, so at most two jail cards are held and a third addJailCard call changes
	/// nothing.
	/// </summary>
	private bool[] jailCards = new bool[2];
	public bool isBankrupt = false;
	public float bankruptedAt = 0;

	public void buy ()
	{
		buy (LandsController.getCurrentLand().price);
	}

	public void buy (int price)
	{
		buy (price, LandsController.getCurrentLand ().id);
	}

	/// <summary>
	/// Pays price to the current owner, if there is one, through that owner's sellLand, then takes
	/// ownership. Owned value grows by the land's list price whatever was paid. A land this player
	/// already owns returns early with no charge. A price of 0 moves the land without any cash,
	/// which TradeOffer.apply uses.
	/// </summary>
	public void buy (int price, int landId)
	{
		LandScript land = LandsController.instance.landObjects [landId];
		if (land.ownerId == id) {
			return;
		}
		if (land.ownerId != -1) {
			PawnController.getPlayer (land.ownerId).getModel ().sellLand (land, price);
		}
		addCash (-price);
		addOwnedValue (land.price);
		land.buy (id);
	}

	public void sellLand (LandScript land, int price)
	{
		addCash (price);
		addOwnedValue (-land.price);
		land.sell ();
	}

	/// <summary>
	/// Selling refunds half the house price per house, rounded down by integer division, and lowers
	/// owned value by the full price. With housePrice 150 and changeValue -2, cash rises by 150 and
	/// owned value falls by 300. Building charges the full price for each house.
	/// </summary>
	public void changeHouseCount (int landId, int changeValue)
	{
		LandScript land = LandsController.instance.landObjects [landId];
		if (changeValue < 0) {
			addCash (-Mathf.RoundToInt (land.housePrice / 2) * changeValue);
			addOwnedValue (land.housePrice * changeValue);
		} else if (changeValue > 0) {
			addCash (-land.housePrice * changeValue);
			addOwnedValue (land.housePrice * changeValue);
		}
		land.changeHouseCount (changeValue);
	}

	/// <summary>
	/// Gives the same cash amount as changeHouseCount without applying it: positive for a sale,
	/// negative for a purchase, and 0 when changeValue is 0.
	/// </summary>
	public int getChangeHouseCountPrice (int landId, int changeValue)
	{
		LandScript land = LandsController.instance.landObjects [landId];
		int result = 0;
		if (changeValue < 0) {
			result -= Mathf.RoundToInt (land.housePrice / 2) * changeValue;
		} else if (changeValue > 0) {
			result -= land.housePrice * changeValue;
		}
		return result;
	}

	/// <summary>
	/// Pays out the mortgage value and lowers owned value by the same amount. unmortgage charges
	/// that value plus a tenth and restores only the value.
	/// </summary>
	public void mortgage (int landId)
	{
		LandScript land = LandsController.instance.landObjects [landId];
		addCash (land.getMortgageValue ());
		addOwnedValue (-land.getMortgageValue ());
		land.mortgage (id);
	}

	public void unmortgage (int landId)
	{
		LandScript land = LandsController.instance.landObjects [landId];
		addCash (-land.getUnmortgagePrice ());
		addOwnedValue (land.getMortgageValue ());
		land.unmortgage (id);
	}

	public void payRent (LandScript land)
	{
		if (land.ownerId == id) {
			return;
		}
		if (land.isMortgaged) {
			return;
		}
		int rent = land.rent;
		if (land.type == LandScript.LandType.Transport) {
			int transportCounter = 0;
			// Transport lands sit at ids 5, 15, 25 and 35. Only unmortgaged ones held by the same
			// owner count.
			for (int i = 5; i <= 35; i = i + 10) {
				if (LandsController.instance.landObjects [i].ownerId == land.ownerId && !LandsController.instance.landObjects [i].isMortgaged) {
					transportCounter++;
				}
			}
			// One or two lines multiply rent by the count, three multiply it by 4, and four
			// multiply it by 8.
			if (transportCounter <= 2) {
				rent = rent * transportCounter;
			} else if (transportCounter == 3) {
				rent = rent * 4;
			} else if (transportCounter == 4) {
				rent = rent * 8;
			}
		} else if (land.type == LandScript.LandType.Land) {
			// In a full unmortgaged group, a bare land pays double and a built land pays
			// houseRents[houseCount - 1], so a hotel (5) reads the fifth entry.
			if (LandsController.isUnmortgagedMonopoly (land)) {
				if (land.houseCount == 0) {
					rent = rent * 2;
				} else if (land.houseCount > 0 && land.houseCount <= 5 && land.houseRents.Length >= land.houseCount) {
					rent = land.houseRents [land.houseCount - 1];
				}
			}
		} else if (land.type == LandScript.LandType.Company) {
			// mult counts how many of the two companies, ids 12 and 29, share this owner. With
			// both owned, a roll of 7 and rent 4, the charge is 2 × 7 × 4 = 56.
			int lastRoll = Registry.getInt ("lastRoll");
			int mult = 0;
			if (LandsController.instance.landObjects [12].ownerId == land.ownerId) {
				mult = mult + 1;
			}
			if (LandsController.instance.landObjects [29].ownerId == land.ownerId) {
				mult = mult + 1;
			}
			Debug.Log ("rent on company: " + mult + "x" + lastRoll + "x" + rent);
			rent = mult * lastRoll * rent;
		}
		// chance card
		if (ChanceController.instance.doubleRent) {
			rent *= 2;
		}
		// if in jail
		if (!PawnController.getPlayer (land.ownerId).getModel ().inJail || GameManager.instance.rentInJail) {
			PawnController.getPlayer (land.ownerId).getModel ().addCash (rent);
			addCash (-rent);
		}
	}

	public virtual void doLandAction (int landId)
	{

	}

	public virtual TradeOffer.Answer reviewOffer (TradeOffer offer)
	{
		return TradeOffer.Answer.NO;
	}

	public virtual float doTurnFinishActions ()
	{
		return 0;
	}

	public virtual void doJailAction ()
	{

	}

	public void refreshInfoPanelTexts ()
	{
		PawnController.instance.pawns [id]
			.infoPanel.cashValue.text = StringFormatter.formatMoney (getCash ());
		PawnController.instance.pawns [id]
			.infoPanel.netWorthValue.text = StringFormatter.formatMoney (getNetWorth ());
	}

	public void setId (int index)
	{
		id = index;
	}

	public int 	getId ()
	{
		return id;
	}

	public int getCash ()
	{
		return cash;
	}

	public void addCash (int value)
	{
		cash = cash + value;
		PawnController.instance.pawns [id].infoPanel.showCashChangeMiniInfo (value);
		refreshInfoPanelTexts ();
	}

	public int getNetWorth ()
	{
		return cash + ownedValue;
	}

	public void addOwnedValue (int value)
	{
		ownedValue = ownedValue + value;
		refreshInfoPanelTexts ();
	}

	public bool isInJail ()
	{
		return inJail;
	}

	/// <summary>
	/// Counts turns only while the player is jailed. The fourth call releases the player and resets
	/// the count.
	/// </summary>
	public void addJailTurn ()
	{
		if (!inJail) {
			return;
		}
		this.jailTurnCount++;
		if (jailTurnCount > 3) {
			jailTurnCount = 0;
			inJail = false;
		}
	}

	public void setInJail (bool value)
	{
		if (value) {
			// Going to jail clears the stored double-roll flag so the turn doesn't continue with
			// another roll, and starts a new count of jail turns.
			Registry.setInt ("isDouble", 0);
			jailTurnCount = 0;
		}
		this.inJail = value;
	}

	public virtual int getAuctionMaxBid ()
	{
		return 0;
	}

	public void addJailCard ()
	{
		if (!jailCards [0]) {
			jailCards [0] = true;
		} else if (!jailCards [1]) {
			jailCards [1] = true;
		}
	}

	public bool hasJailCard ()
	{
		if (jailCards [0] || jailCards [1]) {
			return true;
		}
		return false;
	}

	public void useJailCard ()
	{
		if (jailCards [0]) {
			jailCards [0] = false;
		} else if (jailCards [1]) {
			jailCards [1] = false;
		}
	}

	/// <summary>
	/// Clears every land this player owns, hides the pawn and marks the panel. It then shows the
	/// win menu if PawnController.isHumanWin reports true, or the bankrupt menu for this id
	/// otherwise.
	/// </summary>
	public virtual void declareBankrupt ()
	{
		isBankrupt = true;
		bankruptedAt = Time.fixedTime;
		Debug.Log ("bankrupt: " + id);
		for (int i = 0; i < 40; i++) {
			LandScript land = LandsController.instance.landObjects [i];
			if (land.ownerId == id) {
				land.clear ();
			}
		}
		PawnController.instance.pawns [id].infoPanel.miniInfo.gameObject.SetActive (false);
		PawnController.instance.pawns [id].gameObject.SetActive (false);
		PawnController.instance.pawns [id].infoPanel.bankruptMarker.SetActive (true);
		if (PawnController.isHumanWin ()) {
			WinLooseMenuScript.setup (true);
			GameMenuController.instance.popups.winLooseMenu.SetActive (true);
		} else {
			BankruptMenuScript.setup (id);
			GameMenuController.instance.popups.bankruptMenu.SetActive (true);
		}
	}

	//[groupId, value]
	public int[] getRemainingCountsForMonopoly ()
	{
		int[] result = new int[8];
		int[] ownedArray = new int[8];
		int[] groupArray = new int[8];
		for (int i = 0; i < 40; i++) {
			LandScript land = LandsController.instance.landObjects [i];
			if (land.group >= 0 && land.group < 8) {
				groupArray [land.group]++;
				if (land.ownerId == id) {
					ownedArray [land.group]++;
				}
			}
		}
		for (int i = 0; i < 8; i++) {
			result [i] = groupArray [i] - ownedArray [i];
		}
		return result;
	}

	/// <summary>
	/// Same count for one group, using LandsController.getLandsByGroup. A result of 0 means this
	/// player holds the whole group.
	/// </summary>
	public int getRemainingCountForMonopoly (int groupId)
	{
		int ownedCounter = 0;
		int counter = 0;

		foreach (LandScript land in LandsController.getLandsByGroup (groupId)) {
			counter++;
			if (land.ownerId == id) {
				ownedCounter++;
			}
		}

		return counter - ownedCounter;
	}

	public int getOwnedLandsCount (int groupId)
	{
		int result = 0;

		foreach (LandScript land in LandsController.getLandsByGroup (groupId)) {
			if (land.ownerId == id) {
				result++;
			}
		}

		return result;
	}

	public int getOwnedCompaniesCount ()
	{
		int result = 0;
		if (LandsController.instance.landObjects [12].ownerId == id) {
			result++;
		}
		if (LandsController.instance.landObjects [29].ownerId == id) {
			result++;
		}
		return result;
	}

	public int getOwnedTransportsCount ()
	{
		int result = 0;
		for (int i = 5; i <= 35; i = i + 10) {
			if (LandsController.instance.landObjects [i].ownerId == id) {
				result++;
			}
		}
		return result;
	}

	public Dictionary<int, LandScript> getOwnedLands ()
	{
		Dictionary<int, LandScript> result = new Dictionary<int, LandScript> ();

		for (int i = 0; i < 40; i++) {
			LandScript land = LandsController.instance.landObjects [i];
			if (land.ownerId == id) {
				result.Add (land.id, land);
			}
		}

		return result;
	}
}
