/*
 * Describes a trade between players aId and bId: the cash and land ids each side gives. Each
 * side's lands are stored as dictionary keys. apply moves both cash amounts and then moves each
 * land to the other side through AbstractPlayer.buy at price 0. String keys built from the ids,
 * lands and amounts give each offer a text form.
 */
using System.Collections.Generic;
using UnityEngine;

public class TradeOffer
{
	private int aId;
	private int bId;
	private int aCash = 0;
	private int bCash = 0;
	private Dictionary<int, int> aCards = new Dictionary<int, int> ();
	private Dictionary<int, int> bCards = new Dictionary<int, int> ();

	public enum Answer
	{
		YES,
		NO,
		COUNTEROFFER}

	;

	public TradeOffer (int aId, int bId)
	{
		this.aId = aId;
		this.bId = bId;
	}

	/// <summary>
	/// Copies into new dictionaries, so later edits to either offer leave the other unchanged.
	/// </summary>
	public TradeOffer (TradeOffer offer)
	{
		this.aId = offer.aId;
		this.bId = offer.bId;
		this.aCash = offer.aCash;
		this.bCash = offer.bCash;
		foreach (KeyValuePair<int, int> entry in offer.aCards) {
			aCards.Add (entry.Key, entry.Value);
		}
		foreach (KeyValuePair<int, int> entry in offer.bCards) {
			bCards.Add (entry.Key, entry.Value);
		}
	}

	public void showInfoMenu ()
	{
		TradeInfoMenu.setup (this);
		GameMenuController.instance.popups.tradeInfoMenu.SetActive (true);
		TimerUtil.pause ();
	}

	/// <summary>
	/// Each side pays its own amount and receives the other's. Lands move through buy with price 0,
	/// so the former owner's sellLand receives no cash.
	/// </summary>
	public void apply ()
	{
		PawnController.getPlayer (aId).getModel ().addCash (-aCash);
		PawnController.getPlayer (bId).getModel ().addCash (aCash);
		PawnController.getPlayer (bId).getModel ().addCash (-bCash);
		PawnController.getPlayer (aId).getModel ().addCash (bCash);

		foreach (int landId in getACardIdsArray()) {
			PawnController.getPlayer (bId).getModel ().buy (0, landId);
		}

		foreach (int landId in getBCardIdsArray()) {
			PawnController.getPlayer (aId).getModel ().buy (0, landId);
		}

	}

	public void setCash (int playerId, int cash)
	{
		if (playerId == aId) {
			aCash = cash;
		} else if (playerId == bId) {
			bCash = cash;
		}
	}

	public int getCash (int playerId)
	{
		if (playerId == aId) {
			return aCash;
		} else if (playerId == bId) {
			return bCash;
		}
		return 0;
	}

	public int getTotalValue (int playerId)
	{
		// Mortgaged lands count at half price and all others at full price.
		Dictionary<int, int> cardDict = getCards (playerId);
		int result = getCash (playerId);
		foreach (KeyValuePair<int, int> entry in cardDict) {
			LandScript land = LandsController.getLand (entry.Key);
			if (land.isMortgaged) {
				result += land.getMortgageValue ();
			} else {
				result += land.price;
			}
		}
		return result;
	}

	public Dictionary<int, int> getCards (int playerId)
	{
		// Any id other than aId gets the b side's cards.
		if (playerId == aId) {
			return aCards;
		}
		return bCards;
	}

	public int[] getCardIdsArray (int playerId)
	{
		Dictionary<int, int> dict = getCards (playerId);
		int[] result = new int[dict.Count];
		int i = 0;
		foreach (KeyValuePair<int, int> entry in dict) {
			result [i] = entry.Key;
			i++;
		}
		return result;
	}

	private int[] getACardIdsArray ()
	{
		int[] result = new int[aCards.Count];
		int i = 0;
		foreach (KeyValuePair<int, int> entry in aCards) {
			result [i] = entry.Key;
			i++;
		}
		return result;
	}

	private int[] getBCardIdsArray ()
	{
		int[] result = new int[bCards.Count];
		int i = 0;
		foreach (KeyValuePair<int, int> entry in bCards) {
			result [i] = entry.Key;
			i++;
		}
		return result;
	}

	public int getAId ()
	{
		return aId;
	}

	public int getBId ()
	{
		return bId;
	}

	public string getUniqueKey ()
	{
		// With a = 0 and b = 2, where a gives lands 3 and 6 and b gives 12, the key is
		// 0-2-3-6--12-. Land order follows dictionary enumeration.
		string result = aId + "-" + bId + "-";
		foreach (KeyValuePair<int, int> entry in aCards) {
			result = result + entry.Key + "-";
		}
		result = result + "-";
		foreach (KeyValuePair<int, int> entry in bCards) {
			result = result + entry.Key + "-";
		}

		return result;
	}

	/**
	 * with values, it is a unique offer of could be made by robot
	 */
	public string getBigUniqueKey ()
	{
		// Appends both cash amounts, so the example key with 100 and 0 becomes 0-2-3-6--12-100-0-.
		string result = getUniqueKey ();

		result = result + aCash + "-";
		result = result + bCash + "-";

		return result;
	}
}
