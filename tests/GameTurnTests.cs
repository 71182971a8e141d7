/*
 * Covers turn flow: settings and seat order at launch, dice and walking, passing start and
 * doubles, buying, auctions, jail, trades started by robots, and robot choices on buying, paying,
 * building and mortgages. Helpers stand in for the roll button: Hide turns off what a roll touch
 * hides, and Rolls feeds a chosen total and double flag straight into RollComplete, so no dice are
 * thrown. RobotRolls and RobotTurn first hand the turn on with setNextPlayer. Robot and these
 * helpers assume a two-player game started by Play.StartGame. Auction and the polling loops wait
 * in capped steps of game time, so a stalled game fails an assert instead of hanging.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTurnTests {
	static AbstractPlayer Robot {
		// In a two-player game the robot holds whichever of seats 0 and 1 the human does not.
		get { return PawnController.getPlayer (PawnController.humanId == 0 ? 1 : 0).getModel (); }
	}

	static LandScript Land (int id) {
		return LandsController.getLand (id);
	}

	/// <summary>
	/// What RollButton does, with dice that show TOTAL (a double when DOUBLE); then WAIT seconds.
	/// </summary>
	static void Rolls (int total, bool isDouble, float wait) {
		Hide ();
		// The Vector2 carries the total in x and 1 or 0 in y for a double.
		PawnController.instance.StartCoroutine (PawnController.instance.RollComplete (new Vector2 (total, isDouble ? 1 : 0)));
		// The invariant culture keeps the wait written with a dot, as in wait 3.5, even after a
		// test sets CurrentCulture to de-DE.
		Play.Run ("wait " + wait.ToString (System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// What a roll button's touch hides.
	/// </summary>
	static void Hide () {
		// These are the menus a real roll touch turns off, so later Active checks see the state
		// after a roll.
		GameMenuController.instance.popups.jailMenu.SetActive (false);
		GameMenuController.instance.rollButton.SetActive (false);
		GameMenuController.instance.hidePlayerActionButtons ();
	}

	/// <summary>
	/// The current player's roll takes it to SQUARE, where it acts.
	/// </summary>
	static void Walk (int square) {
		Hide ();
		Play.WalkTo (square);
	}

	/// <summary>
	/// The turn passes to the robot, whose dice show TOTAL; then WAIT seconds.
	/// </summary>
	static void RobotRolls (int total, float wait) {
		Hide ();
		// setNextPlayer hands the turn on without the end-turn button; in a two-player game that
		// is the robot.
		PawnController.instance.setNextPlayer ();
		Rolls (total, false, wait);
	}

	/// <summary>
	/// The turn passes to the robot, which starts it (ROLL) or ends it.
	/// </summary>
	static void RobotTurn (bool roll) {
		Hide ();
		PawnController.instance.setNextPlayer ();
		// doNextRoll starts the robot's turn as the game would, while turnCompleted ends it
		// without a roll.
		if (roll)
			PawnController.instance.doNextRoll ();
		else
			PawnController.instance.turnCompleted ();
		Play.Run ("wait 0.1");
	}

	/// <summary>
	/// Lets the bidding run to its end; the winner's name.
	/// </summary>
	static string Auction () {
		// Polls once a second for up to 30 s until the finish button shows; the winner reads " - "
		// when nobody bid.
		for (int i = 0; i < 30 && !Play.Active ("AuctionMenu_FinishButton"); i++)
			Play.Run ("wait 1");
		return Play.Text ("AuctionMenu_WinnerName");
	}

	[Fact]
	public void SettingsSetTheGameManagerAndComeBackOnTheNextLaunch () {
		Play.Launch ("game");
		Assert.Equal (2, GameManager.instance.numberOfPlayers);
		Assert.Equal (1, GameManager.instance.hardness);
		Assert.True (GameManager.instance.rentInJail);
		// Touches at the slider ends, 2.9 and -2.9, give 4 players and hardness 0 (EASY); the
		// check box clears rentInJail and saves 0.
		Play.Run ("touch PlayersSlider_Bar 2.9", "touch DifficultySlider_Bar -2.9", "touch RentInJailCheckBox_Box");
		Assert.Equal (4, GameManager.instance.numberOfPlayers);
		Assert.Equal (0, GameManager.instance.hardness);
		Assert.False (GameManager.instance.rentInJail);
		Assert.Equal ("EASY", Play.Text ("DifficultySlider_Value"));
		Assert.Equal (0, PlayerPrefs.GetInt ("rentInJail", 1));
		// Relaunching reads the settings back, and the slider and check box show them.
		Play.Launch ("game", 1, true);
		Assert.Equal (4, GameManager.instance.numberOfPlayers);
		Assert.Equal (0, GameManager.instance.hardness);
		Assert.False (GameManager.instance.rentInJail);
		Assert.Equal ("4", Play.Text ("PlayersSlider_Value"));
		Assert.Equal ("OFF", Play.Text ("RentInJailCheckBox_Value"));
		Assert.False (Play.Active ("RentInJailCheckBox_Mark"));
	}

	[Fact]
	public void StartNamesTheShuffledSeatsThenOkShowsThePanelsAndARobotRollsFirst () {
		Play.Launch ("game", 3);
		// With 4 players, Start shows the queue menu; its OK stays hidden until the seats are
		// shown.
		Play.Run ("touch PlayersSlider_Bar 2.9", "touch StartMenu_StartButton", "wait 0.5");
		Assert.True (Play.Active ("QueueMenu"));
		Assert.False (Play.Active ("StartMenu"));
		Assert.False (Play.Active ("QueueMenu_OKButton"));
		Play.Run ("wait 2.6");
		int human = PawnController.humanId;
		// With this launch the human does not get seat 0.
		Assert.NotEqual (0, human);
		string robots = "";
		for (int i = 0; i < 4; i++) {
			string name = Play.Text ("QueueMenu_Name" + i);
			Assert.Equal (PawnController.getPlayer (i).getModel ().playerName, name);
			Assert.Equal (i == human, PawnController.getPlayer (i).getModel () is HumanPlayer);
			// Robots are named A, B, C in seat order, skipping the human's seat.
			robots += i == human ? "" : name + " ";
		}
		Assert.Equal ("PLAYER", Play.Text ("QueueMenu_Name" + human));
		Assert.Equal ("ROBOT-A ROBOT-B ROBOT-C ", robots);
		Play.Run ("touch QueueMenu_OKButton");
		Assert.True (Play.Active ("GameUI"));
		Assert.False (Play.Active ("QueueMenu"));
		for (int i = 0; i < 4; i++) {
			// Panels start at the human's seat: panel i shows seat (human + i) % 4, each with
			// 15.00M.
			Assert.Equal (PawnController.getPlayer ((human + i) % 4).getModel ().playerName, Play.Text ("InfoPanel" + i + "_Name"));
			Assert.Equal ("15.00M", Play.Text ("InfoPanel" + i + "_Cash"));
			Assert.Equal ("15.00M", Play.Text ("InfoPanel" + i + "_NetWorth"));
			Assert.True (Play.Active ("Pawn" + i));
		}
		Play.Run ("wait 0.6");
		// Seat 0 moves first; being a robot it rolls itself with no roll button, and its pawn ends
		// on lastRoll, between 2 and 12.
		Assert.Equal (0, PawnController.getCurrentPlayerIndex ());
		Assert.True (PawnController.getPlayer (0).infoPanel.turnMarker.activeSelf);
		Assert.False (Play.Active ("RollButton"));
		Play.Run ("wait 2.3");
		Assert.InRange (Registry.getInt ("lastRoll"), 2, 12);
		Assert.Equal (Registry.getInt ("lastRoll"), PawnController.getPlayer (0).getCurrentPosition ());
	}

	[Fact]
	public void RollButtonRollsTwoDiceThePawnWalksTheTotalAndEndTurnPassesToTheRobot () {
		Play.StartGame (1);
		Assert.True (Play.Active ("RollButton"));
		Play.Run ("touch RollButton");
		Assert.False (Play.Active ("RollButton"));
		Assert.False (Play.Active ("BuildButton"));
		Play.Run ("wait 1");
		List<int> faces = new List<int> ();
		// Exactly two dice objects are active after a roll; their faces sum to lastRoll, and
		// isDouble is 1 when they match.
		foreach (GameObject go in Host.Objects)
			if (go.activeInHierarchy && go.GetComponent<Dice> () != null)
				faces.Add (go.GetComponent<Dice> ().roll);
		Assert.Equal (2, faces.Count);
		Assert.Equal (faces [0] + faces [1], Registry.getInt ("lastRoll"));
		Assert.Equal (faces [0] == faces [1] ? 1 : 0, Registry.getInt ("isDouble"));
		Play.Run ("wait 3");
		Assert.Equal (Registry.getInt ("lastRoll"), PawnController.getCurrentPlayer ().getCurrentPosition ());
		// Declining the buy brings back EndTurn and Build.
		Play.Run ("touch BuyMenu_DontBuyButton");
		Assert.True (Play.Active ("EndTurnButton"));
		Assert.True (Play.Active ("BuildButton"));
		Play.Run ("touch EndTurnButton");
		Assert.NotEqual (PawnController.humanId, PawnController.getCurrentPlayerIndex ());
		Assert.False (Play.Active ("EndTurnButton"));
		Play.UntilHumanTurn ();
		// The robot's pawn stands on the total of the last roll.
		Assert.Equal (Registry.getInt ("lastRoll"), PawnController.getPlayer (1 - PawnController.humanId).getCurrentPosition ());
	}

	[Fact]
	public void PassingStartPaysADoubleRollsAgainAndTheThirdGoesToJailWithoutTheBonus () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human;
		Walk (35);
		Play.Run ("touch BuyMenu_DontBuyButton", "touch EndTurnButton");
		Play.UntilHumanTurn ();
		int cash = human.getCash ();
		// From 35 a 9 lands on (35 + 9) % 40 = 4, and passing start adds 2000 before the square's
		// own effect, which waits for OK.
		Rolls (9, true, 3);
		Assert.Equal (4, PawnController.getCurrentPlayer ().getCurrentPosition ());
		Assert.Equal (cash + 2000, human.getCash ());
		Play.Run ("touch ChanceMenu_OKButton", "wait 0.1");
		// After a double the roll button comes back instead of EndTurn.
		Assert.True (Play.Active ("RollButton"));
		Assert.False (Play.Active ("EndTurnButton"));
		Rolls (8, true, 3);
		Play.Run ("touch BuyMenu_DontBuyButton", "wait 0.1");
		Assert.True (Play.Active ("RollButton"));
		cash = human.getCash ();
		// The third double in a row sends the pawn to square 10 and jail instead of 12 more
		// squares; the double flag is cleared, cash is unchanged and only EndTurn is offered.
		Rolls (12, true, 12);
		Assert.Equal (10, PawnController.getCurrentPlayer ().getCurrentPosition ());
		Assert.True (human.isInJail ());
		Assert.Equal (0, Registry.getInt ("isDouble"));
		Assert.Equal (cash, human.getCash ());
		Assert.True (Play.Active ("EndTurnButton"));
		Assert.False (Play.Active ("RollButton"));
	}

	[Fact]
	public void BuyMakesTheLotTheHumansWithItsOwnerMarkAndPanelCard () {
		Play.StartGame (1);
		// The first roll reaches a buyable lot, whose menu shows its title and its price formatted
		// by StringFormatter.
		Play.Run ("touch RollButton", "wait 4");
		LandScript land = LandsController.getCurrentLand ();
		Assert.True (Play.Active ("BuyMenu"));
		Assert.Equal (land.title, Play.Text ("BuyMenu_Title"));
		Assert.Equal (StringFormatter.formatMoney (land.price), Play.Text ("BuyMenu_Land_Price"));
		Play.Run ("touch BuyMenu_BuyButton", "wait 1");
		Assert.False (Play.Active ("BuyMenu"));
		Assert.Equal (PawnController.humanId, land.ownerId);
		// Cash drops by the price but net worth stays 15.00M, the lot counting at its price.
		Assert.Equal (StringFormatter.formatMoney (15000 - land.price), Play.Text ("InfoPanel0_Cash"));
		Assert.Equal ("15.00M", Play.Text ("InfoPanel0_NetWorth"));
		// The owner mark is the land's child named by its id.
		Assert.True (land.transform.Find (land.id.ToString ()).gameObject.activeInHierarchy);
		Assert.True (Play.Get<MeshRenderer> ("InfoPanel0_Card" + land.id).enabled);
		Assert.True (Play.Active ("EndTurnButton"));
	}

	[Fact]
	public void BuyNeedsCashAtLeastThePriceOwnLotIsFreeAndDontBuyOrAuctionLeaveItUnsold () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human;
		Walk (6);
		// 999 is one below lot 6's 1000 price: Buy does nothing. At exactly 1000 it buys and
		// leaves 0.
		human.addCash (999 - human.getCash ());
		Play.Run ("touch BuyMenu_BuyButton", "wait 0.1");
		Assert.True (Play.Active ("BuyMenu"));
		Assert.Equal (-1, Land (6).ownerId);
		Assert.Equal (999, human.getCash ());
		human.addCash (1);
		Play.Run ("touch BuyMenu_BuyButton", "wait 0.1");
		Assert.False (Play.Active ("BuyMenu"));
		Assert.Equal (PawnController.humanId, Land (6).ownerId);
		Assert.Equal (0, human.getCash ());
		// Landing on an owned lot of one's own opens no menu and takes nothing.
		Walk (6);
		Assert.False (Play.Active ("BuyMenu"));
		Assert.Equal (0, human.getCash ());
		Walk (8);
		Play.Run ("touch BuyMenu_DontBuyButton", "wait 0.1");
		Assert.False (Play.Active ("BuyMenu"));
		Assert.Equal (-1, Land (8).ownerId);
		Assert.True (Play.Active ("EndTurnButton"));
		Walk (9);
		// Auction opens page 1 of the auction menu with the lot still unowned.
		Play.Run ("touch BuyMenu_AuctionButton");
		Assert.False (Play.Active ("BuyMenu"));
		Assert.True (Play.Active ("AuctionMenu_Page1"));
		Assert.Equal (-1, Land (9).ownerId);
	}

	[Fact]
	public void AuctionTakesTheHumansKeypadBidAndFinishSellsToTheWinner () {
		Play.StartGame (1);
		// The de-DE culture, whose decimal separator is a comma, checks that the keypad still
		// writes a dot.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
		Play.Run ("touch RollButton", "wait 4", "touch BuyMenu_AuctionButton");
		LandScript land = LandsController.getCurrentLand ();
		Assert.Equal (land.title, Play.Text ("AuctionMenu_Page1_Title"));
		// Delete removes the last key, so 3 . 5 delete shows "3."; the 0 then makes the bid 3.0,
		// or 3000.
		Play.Run ("touch MoneyInput_3Button", "touch MoneyInput_DotButton", "touch MoneyInput_5Button", "touch MoneyInput_DeleteButton");
		Assert.Equal ("3.", Play.Text ("AuctionMenu_Keypad_Value"));
		Play.Run ("touch MoneyInput_0Button");
		Play.Run ("touch AuctionMenu_SubmitButton");
		Assert.True (Play.Active ("AuctionMenu_Page2"));
		Assert.False (Play.Active ("AuctionMenu_FinishButton"));
		// The human wins and pays what the menu showed as the bid price, between 2400 and 3000.
		Assert.Equal ("PLAYER", Auction ());
		string shown = Play.Text ("AuctionMenu_BidPrice");
		Play.Run ("touch AuctionMenu_FinishButton", "wait 2");
		Assert.False (Play.Active ("AuctionMenu"));
		Assert.Equal (PawnController.humanId, land.ownerId);
		int price = 15000 - Play.Human.getCash ();
		Assert.Equal (shown, StringFormatter.formatMoney (price));
		Assert.InRange (price, 2400, 3000);
		Assert.True (Play.Active ("EndTurnButton"));
	}

	[Fact]
	public void AuctionRefusesBidsAboveCashAndRobotsBidAloneOnZeroOrDeclineUpToTheirCeilings () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human;
		Walk (6);
		human.addCash (1000 - human.getCash ());
		// A bid of 2, or 2000, is above the 1000 cash and stays on page 1; cleared, the empty bid
		// submits and moves on.
		Play.Run ("touch BuyMenu_AuctionButton", "touch MoneyInput_2Button", "touch AuctionMenu_SubmitButton");
		Assert.True (Play.Active ("AuctionMenu_Page1"));
		Play.Run ("touch MoneyInput_DeleteButton", "touch AuctionMenu_SubmitButton");
		Assert.True (Play.Active ("AuctionMenu_Page2"));
		// Bidding alone, the robot wins for between 100 and 299, and the human's cash is
		// untouched.
		Assert.Equal ("ROBOT-A", Auction ());
		Play.Run ("touch AuctionMenu_FinishButton", "wait 2");
		Assert.Equal (Robot.getId (), Land (6).ownerId);
		Assert.InRange (15000 - Robot.getCash (), 100, 299);
		Assert.Equal (1000, human.getCash ());
		Walk (8);
		// With the robot at 450 and the human declining, nobody wins lot 8: it stays unsold and
		// the robot's cash is unchanged.
		Robot.addCash (450 - Robot.getCash ());
		Play.Run ("touch BuyMenu_AuctionButton", "touch AuctionMenu_DeclineButton");
		Auction ();
		Assert.Equal (" - ", Play.Text ("AuctionMenu_WinnerName"));
		Play.Run ("touch AuctionMenu_FinishButton", "wait 1");
		Assert.Equal (-1, Land (8).ownerId);
		Assert.Equal (450, Robot.getCash ());
	}

	[Fact]
	public void GoToJailSquareSendsThePawnToJailWhereTheMenuTakesTheFee () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human;
		Walk (30);
		// Square 30 sends the pawn to 10 within 8 s.
		Play.Run ("wait 8");
		Assert.Equal (10, PawnController.getPlayer (PawnController.humanId).getCurrentPosition ());
		Assert.True (human.isInJail ());
		Play.Run ("touch EndTurnButton");
		// Polls up to 60 s for the jail menu on the human's next turn, declining any robot trade
		// offer, which would otherwise keep game time stopped.
		for (int i = 0; i < 60 && !Play.Active ("JailMenu"); i++) {
			if (Play.Active ("TradeMenu"))
				Play.Run ("touch TradeMenu_DeclineButton");
			Play.Run ("wait 1");
		}
		Assert.NotEqual (0, PawnController.getPlayer (1 - PawnController.humanId).getCurrentPosition ());
		// With no jail card, only Pay and Roll are offered; paying 500 frees the human and shows
		// the roll button.
		Assert.True (Play.Active ("JailMenu_PayButton"));
		Assert.False (Play.Active ("JailMenu_UseCardButton"));
		Assert.False (Play.Active ("RollButton"));
		int cash = human.getCash ();
		Play.Run ("touch JailMenu_PayButton");
		Assert.False (Play.Active ("JailMenu"));
		Assert.False (human.isInJail ());
		Assert.Equal (cash - 500, human.getCash ());
		Assert.True (Play.Active ("RollButton"));
	}

	[Fact]
	public void JailHoldsForThreeTurnsUnlessACardOrADoubleFreesAndHidesPayBelowTheFee () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human;
		// Square 10 reached by walking is only a visit.
		Walk (10);
		Assert.False (human.isInJail ());
		human.setInJail (true);
		// 499, one below the 500 fee, hides Pay.
		human.addCash (499 - human.getCash ());
		for (int turn = 1; turn <= 3; turn++) {
			// Each doNextRoll is a new jailed turn; these rolls show no double, so the pawn stays
			// on 10.
			PawnController.instance.doNextRoll ();
			Assert.True (Play.Active ("JailMenu"));
			Assert.False (Play.Active ("JailMenu_PayButton"));
			Assert.False (Play.Active ("JailMenu_UseCardButton"));
			Play.Run ("touch JailMenu_RollButton", "wait 1.5");
			Assert.Equal (0, Registry.getInt ("isDouble"));
			Assert.Equal (10, PawnController.getCurrentPlayer ().getCurrentPosition ());
			Assert.True (human.isInJail ());
			Assert.True (Play.Active ("EndTurnButton"));
		}
		// The fourth turn frees the human without a menu.
		PawnController.instance.doNextRoll ();
		Assert.False (human.isInJail ());
		Assert.False (Play.Active ("JailMenu"));
		Assert.True (Play.Active ("RollButton"));
		human.setInJail (true);
		// A jail card takes the fee's place: it frees the human, is used up, and cash stays at
		// 499.
		human.addJailCard ();
		PawnController.instance.doNextRoll ();
		Assert.True (Play.Active ("JailMenu_UseCardButton"));
		Play.Run ("touch JailMenu_UseCardButton");
		Assert.False (human.isInJail ());
		Assert.False (human.hasJailCard ());
		Assert.Equal (499, human.getCash ());
		Assert.True (Play.Active ("RollButton"));
		human.setInJail (true);
		PawnController.instance.doNextRoll ();
		// A double frees the human and moves it 4, from 10 to 14.
		Rolls (4, true, 2);
		Assert.False (human.isInJail ());
		Assert.Equal (14, PawnController.getCurrentPlayer ().getCurrentPosition ());
		human.setInJail (true);
		// Three doNextRoll calls with no roll between them leave it jailed.
		for (int turn = 1; turn <= 3; turn++)
			PawnController.instance.doNextRoll ();
		Assert.True (human.isInJail ());
	}

	[Fact]
	public void ARobotsOfferOpensTheTradeMenuADeclineIsRememberedAndSubmitAppliesIt () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human, robot = Robot;
		human.buy (0, 3);
		robot.buy (0, 1);
		// Once the human's turn ends, the robot, holding lot 1 of the group whose lot 3 the human
		// owns, offers 2.10M for lot 3.
		Play.Run ("touch RollButton", "wait 4", "touch BuyMenu_DontBuyButton", "touch EndTurnButton");
		for (int i = 0; i < 40 && !Play.Active ("TradeMenu"); i++)
			Play.Run ("wait 0.5");
		Assert.Equal ("TRADE OFFER FROM ROBOT-A", Play.Text ("TradeMenu_Title"));
		Assert.True (Play.Active ("TradeMenu_DeclineButton"));
		Assert.False (Play.Active ("TradeMenu_CancelButton"));
		Assert.Equal ("2.10M", Play.Text ("TradeMenu_GetCash"));
		// Lot 3 is the single card on the human's side.
		Assert.Equal (1, Play.Obj ("TradeMenu_L_3").transform.childCount);
		Assert.Equal (0f, Time.timeScale);
		Play.Run ("touch TradeMenu_DeclineButton");
		Assert.False (Play.Active ("TradeMenu"));
		Assert.Equal (PawnController.humanId, Land (3).ownerId);
		// Rebuilds the declined offer, the human's lot 3 for the robot, to check that TradeWatcher
		// remembers it.
		TradeOffer offer = new TradeOffer (PawnController.humanId, robot.getId ());
		offer.getCards (PawnController.humanId).Add (3, 3);
		Assert.True (TradeWatcher.getInstance ().isDeclined (offer));
		int asked = 0;
		// Over 24 more end-of-turn runs the robot asks again at least once and at most 12 times,
		// now for 2.73M.
		for (int i = 0; i < 24; i++) {
			robot.doTurnFinishActions ();
			if (Play.Active ("TradeMenu")) {
				asked++;
				Assert.Equal ("2.73M", Play.Text ("TradeMenu_GetCash"));
				Play.Run ("touch TradeMenu_DeclineButton");
			}
		}
		Assert.InRange (asked, 1, 12);
		// Runs end-of-turn actions until the offer is back, then accepts: lot 3 goes to the robot
		// for 2730.
		for (int i = 0; i < 100 && !Play.Active ("TradeMenu"); i++)
			robot.doTurnFinishActions ();
		int cash = human.getCash (), robotCash = robot.getCash ();
		Play.Run ("touch TradeMenu_SubmitButton");
		Assert.False (Play.Active ("TradeMenu"));
		Assert.Equal (robot.getId (), Land (3).ownerId);
		Assert.Equal (cash + 2730, human.getCash ());
		Assert.Equal (robotCash - 2730, robot.getCash ());
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RobotRobotDealsShowInTheTradeInfoAndApplyOnOk () {
		Play.Launch ("game");
		Play.Run ("touch PlayersSlider_Bar 0");
		Play.StartGame (2, true);
		// Both seats are played by robots here; a is seat 0 and b is seat 1.
		AbstractPlayer a = PawnController.getPlayer (0).getModel (), b = PawnController.getPlayer (1).getModel ();
		a.buy (0, 6);
		a.buy (0, 8);
		b.buy (0, 9);
		// Polls up to 20 s for the robots' deal: ROBOT-B gives lot 9, Street 5, and ROBOT-A gives
		// 4200.
		for (int i = 0; i < 40 && !Play.Active ("TradeInfoMenu"); i++)
			Play.Run ("wait 0.5");
		Assert.Equal ("ROBOT-B", Play.Text ("TradeInfoMenu_ATitle"));
		Assert.Equal ("Street 5\n\n", Play.Text ("TradeInfoMenu_AGives"));
		Assert.Equal ("ROBOT-A", Play.Text ("TradeInfoMenu_BTitle"));
		Assert.Equal ("4.20M\n\n", Play.Text ("TradeInfoMenu_BGives"));
		int aCash = a.getCash (), bCash = b.getCash ();
		// The deal waits for OK: a second later lot 9 is still seat 1's, and after OK it is seat
		// 0's and 4200 has moved.
		Play.Run ("wait 1");
		Assert.Equal (1, Land (9).ownerId);
		Play.Run ("touch TradeInfoMenu_OKButton");
		Assert.Equal (0, Land (9).ownerId);
		Assert.Equal (aCash - 4200, a.getCash ());
		Assert.Equal (bCash + 4200, b.getCash ());
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RobotsBuyOrAuctionPayRentAndTakeCards () {
		Play.StartGame (1);
		AbstractPlayer human = Play.Human, robot = Robot;
		human.buy (0, 5);
		// The robot's 5 lands on the human's transport 5 and pays 250.
		RobotRolls (5, 3);
		Assert.Equal (14750, robot.getCash ());
		Assert.Equal (15250, human.getCash ());
		Assert.True (Play.Active ("RollButton"));
		// One more square, to 6, which it buys for 1000.
		RobotRolls (1, 4);
		Assert.Equal (robot.getId (), Land (6).ownerId);
		Assert.Equal (13750, robot.getCash ());
		// The chest deck is cut to one card so that the next chest is known.
		ChanceController.instance.chests = new ChanceController.Card[] { ChanceController.instance.chests [3] };
		// 11 from 6 reaches 17, the chest, where the human pays the robot 200.
		RobotRolls (11, 5);
		Assert.Equal (17, PawnController.getPlayer (robot.getId ()).getCurrentPosition ());
		Assert.StartsWith ("Chest: Each player pays you", Play.Text ("MiniInfo"));
		Assert.Equal (13950, robot.getCash ());
		Assert.Equal (15050, human.getCash ());
		// At 1200 cash the robot's 2 takes it to 19, where the auction menu opens; the human
		// declines.
		robot.addCash (1200 - robot.getCash ());
		RobotRolls (2, 2);
		Assert.True (Play.Active ("AuctionMenu"));
		Play.Run ("touch AuctionMenu_DeclineButton");
		Assert.Equal ("ROBOT-A", Auction ());
		// The robot wins lot 19 and mortgages lot 6 for 500 to pay: its spend, 1200 + 500 - cash,
		// lies between 100 and 599.
		Play.Run ("touch AuctionMenu_FinishButton", "wait 2");
		Assert.Equal (robot.getId (), Land (19).ownerId);
		Assert.True (Land (6).isMortgaged);
		Assert.InRange (1200 + 500 - robot.getCash (), 100, 599);
		Assert.True (Play.Active ("RollButton"));
	}

	[Fact]
	public void RobotsInJailUseACardPayOrRoll () {
		Play.StartGame (1);
		AbstractPlayer robot = Robot;
		robot.addJailCard ();
		robot.setInJail (true);
		// A jail card is used first, with no fee.
		RobotTurn (true);
		Assert.False (robot.isInJail ());
		Assert.False (robot.hasJailCard ());
		Assert.Equal (15000, robot.getCash ());
		Play.UntilHumanTurn ();
		int cash = robot.getCash ();
		robot.setInJail (true);
		// Without a card the robot pays 500.
		RobotTurn (true);
		Assert.False (robot.isInJail ());
		Assert.Equal (cash - 500, robot.getCash ());
		Play.UntilHumanTurn ();
		// With 1000 cash it neither uses a card nor pays; it rolls and stays jailed unless the
		// roll is a double.
		robot.addCash (1000 - robot.getCash ());
		robot.setInJail (true);
		RobotTurn (true);
		Assert.True (robot.isInJail ());
		Assert.Equal (1000, robot.getCash ());
		Play.Run ("wait 1");
		Assert.Equal (Registry.getInt ("isDouble") == 0, robot.isInJail ());
	}

	[Fact]
	public void RobotsBuildOnFullGroupsAndUnmortgageOnlyWhenRich () {
		Play.StartGame (1);
		AbstractPlayer robot = Robot;
		robot.buy (0, 1);
		robot.buy (0, 3);
		robot.buy (0, 6);
		robot.mortgage (6);
		// Ending the robot's turn without a roll, it builds on both lots of the full group 1 and 3
		// and lifts lot 6's mortgage.
		RobotTurn (false);
		int houses = Land (1).houseCount + Land (3).houseCount;
		Assert.True (Land (1).houseCount > 0 && Land (3).houseCount > 0);
		Assert.False (Land (6).isMortgaged);
		// 15000 plus 500 from mortgaging lot 6, minus 500 per house and 550, which is 500 plus a
		// tenth, to unmortgage it.
		Assert.Equal (15500 - 500 * houses - 550, robot.getCash ());
		robot.mortgage (6);
		robot.mortgage (1);
		// At 2900 cash it builds nothing and leaves both mortgages in place.
		robot.addCash (2900 - robot.getCash ());
		RobotTurn (false);
		Assert.True (Land (6).isMortgaged && Land (1).isMortgaged);
		Assert.Equal (houses, Land (1).houseCount + Land (3).houseCount);
		Assert.Equal (2900, robot.getCash ());
	}
}
