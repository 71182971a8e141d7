/*
 * Models one board square: its prices, rents and type, plus its ownership, mortgage and building
 * state and the scene objects that show them. Owner marks, houses, hotels and mortgage blocks are
 * instantiated from prefabs held by LandsController.instance, parented to this square and dropped
 * in with a downward velocity. Money is handled by AbstractPlayer, which calls buy, sell,
 * changeHouseCount, mortgage and unmortgage after changing cash.
 */
using UnityEngine;

public class LandScript : MonoBehaviour
{
	public int id;
	public string title;
	public int price;
	public int rent;
	public int housePrice;
	public int[] houseRents;
	public int bonus;
	public int tax;

	/// <summary>
	/// -1 means the land has no owner.
	/// </summary>
	public int ownerId = -1;
	public bool isMortgaged = false;
	/// <summary>
	/// Holds 0 to 4 houses, or 5 for a hotel.
	/// </summary>
	public int houseCount = 0;

	public LandType type;
	public Material popupImage = null;

	private GameObject ownerMark;//request from LandsController instance
	/// <summary>
	/// One slot per house position. A hotel replaces all four.
	/// </summary>
	private GameObject[] houseObjects = new GameObject[4];//request from LandsController instance
	private GameObject mortgageBlock;//request from LandsController instance
	private GameObject hotelObject;//request from LandsController instance

	public int group = -1;

	public enum LandType
	{
		Land,
		Start,
		Chance,
		Chest,
		Jail,
		GoToJail,
		Transport,
		Company,
		Tax,
		Parking
	};

	void Start ()
	{
		// The GameObject name must be the land id as an integer, or int.Parse throws.
		id = int.Parse (gameObject.name);
	}

	void Update ()
	{
	}

	/// <summary>
	/// The owner mark prefab is picked by player id, so ownerMarks needs an entry for each player.
	/// </summary>
	public void buy (int playerId)
	{
		ownerId = playerId;
		ownerMark = Instantiate (LandsController.instance.ownerMarks [ownerId]);
		ownerMark.name = id.ToString ();
		ownerMark.transform.parent = transform;
		ownerMark.transform.localPosition = new Vector3 (0, 60, 0.02f);
		ownerMark.transform.localScale = new Vector3 (0.06f, 1.0f, 0.04f);
		ownerMark.transform.rotation = transform.rotation;
		ownerMark.GetComponent<Rigidbody> ().velocity = Vector3.down * 10.0f;
		ownerMark.SetActive (true);

		PawnController.getPlayer (ownerId).infoPanel.addLandCard (id);
	}

	public void changeHouseCount (int changeValue)
	{
		// to max (5)
		if (houseCount + changeValue > 5) {
			// With 3 houses and a change of 4, changeValue becomes 2.
			changeValue = 5 - houseCount;
		}

		// instantiate to hotel
		if (houseCount + changeValue == 5) {
			// All four house slots and any earlier hotel are destroyed before one hotel is placed.
			for (int i = 0; i < 4; i++) {
				Destroy (houseObjects [i]);
			}
			if (hotelObject != null) {
				Destroy (hotelObject);
			}
			GameObject hotel = Instantiate (LandsController.instance.hotelObject);
			hotel.name = id.ToString ();
			hotel.transform.parent = transform;
			hotel.transform.localPosition = new Vector3 (0f, 60, 0.346f);
			hotel.transform.localScale = new Vector3 (35f, 170f, 25f);
			hotel.transform.rotation = transform.rotation;
			hotel.GetComponent<Rigidbody> ().velocity = Vector3.down * 10.0f;
			hotel.SetActive (true);
			hotelObject = hotel;
		} else if (houseCount == 5 && changeValue <= -1) {// hotel to houses
			Destroy (hotelObject);
			// The hotel is rebuilt as the remaining houses from slot 0, so 5 - 2 gives houses in
			// slots 0 to 2.
			for (int i = 0; i < houseCount + changeValue; i++) {
				addHouse (i);
			}
		} else if (changeValue > 0) {
			for (int i = houseCount; i < houseCount + changeValue; i++) {
				addHouse (i);
			}
		} else {
			// Removes houses from the highest slot down.
			for (int i = houseCount; i > houseCount + changeValue; i--) {
				Destroy (houseObjects [i - 1]);
			}
		}
		// The sell sound plays for any change that isn't positive, including 0.
		if (changeValue > 0) {
		} else {
			SoundEffects.playSound (SoundEffects.instance.sell);
		} 
		houseCount = houseCount + changeValue;
	}

	private void addHouse (int i)
	{
		GameObject house = Instantiate (LandsController.instance.houseObject);
		house.name = id.ToString ();
		house.transform.parent = transform;
		// Slot 0 sits at x -0.37 and each next slot is 0.27 further, so slot 3 is at 0.44.
		house.transform.localPosition = new Vector3 (-0.37f + i * 0.27f, 60, 0.381f);
		house.transform.localScale = new Vector3 (25f, 125f, 20f);
		house.transform.rotation = transform.rotation;
		house.GetComponent<Rigidbody> ().velocity = Vector3.down * 10.0f;
		house.SetActive (true);
		houseObjects [i] = house;
	}

	public void sell ()
	{
		// The card is removed before ownerId is cleared, because the owner is looked up by that
		// id.
		PawnController.getPlayer (ownerId).infoPanel.removeLandCard (id);
		ownerId = -1;
		SoundEffects.playSound (SoundEffects.instance.sell);
		deleteOwnerMark ();
	}

	public void mortgage (int playerId)
	{
		isMortgaged = true;

		// A block still flying off after an unmortgage goes now, so its pending delete can't take
		// the new one.
		CancelInvoke ("deleteMortgageBlock");
		deleteMortgageBlock ();

		mortgageBlock = Instantiate (LandsController.instance.mortgageBlock);
		mortgageBlock.name = id.ToString ();
		mortgageBlock.transform.parent = transform;
		mortgageBlock.transform.localPosition = new Vector3 (0, 60, 0f);
		mortgageBlock.transform.localScale = new Vector3 (0.099f, 0.1f, 0.099f);
		mortgageBlock.transform.rotation = transform.rotation;
		mortgageBlock.GetComponent<Rigidbody> ().velocity = Vector3.down * 10.0f;
		mortgageBlock.SetActive (true);
	}

	public void unmortgage (int playerId)
	{
		isMortgaged = false;

		// The collider is turned off so the block can fly up freely, and it is deleted 1 second
		// later.
		mortgageBlock.GetComponent<BoxCollider> ().enabled = false;
		mortgageBlock.GetComponent<Rigidbody> ().velocity = Vector3.up * 40.0f;
		SoundEffects.playSound (SoundEffects.instance.unmortgage);

		Invoke ("deleteMortgageBlock", 1.0f);
	}

	public int calculateInvoice ()
	{
		if (type == LandType.Start || type == LandType.Chance || type == LandType.Chest || type == LandType.Jail || type == LandType.GoToJail || type == LandType.Parking) {
			return 0;
		}
		switch (type) {
		case LandType.Land:
		case LandType.Transport:
		case LandType.Company:
		case LandType.Tax:
			break;
		}
		return 0;
	}

	public void clear ()
	{
		sell ();
		deleteMortgageBlock ();
		isMortgaged = false;
		// Min keeps the loop within the four house slots, since houseCount is 5 for a hotel.
		for (int i = Mathf.Min (houseCount, houseObjects.Length); i > 0; i--) {
			Destroy (houseObjects [i - 1]);
		}
		houseCount = 0;
		Destroy (hotelObject);
	}

	public int getMortgageValue ()
	{
		return price / 2;
	}

	public int getUnmortgagePrice ()
	{
		// Half the price plus a tenth of that half, so a price of 200 gives 100 + 10 = 110.
		return getMortgageValue () + Mathf.RoundToInt (getMortgageValue () / 10f);
	}

	public void deleteMortgageBlock ()
	{
		Destroy (mortgageBlock);
		mortgageBlock = null;
	}

	public void deleteOwnerMark ()
	{
		Destroy (ownerMark);
		ownerMark = null;
	}
}
