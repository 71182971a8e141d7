/*
 * Exercises a running game from the human player's side: rent, tax and card squares, build and
 * mortgage modes, trades, bankruptcy, pausing, camera switching, cash popups, sounds and on-screen
 * messages. Each test first calls Start, which gives PlayerPrefs a new temporary file, sets the
 * player count, starts a seeded game and plays on until the human may roll. The helpers that read
 * pawns, lands and sounds only work after that. Tests drive the game through Play.Run commands
 * that touch a named object, press a key or wait some seconds of game time, and read results back
 * through Play.Text, Play.Active and the player models. Cash sums start from 15000, which the
 * panels show as 15.00M.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GamePlayerTests {
	static AbstractPlayer Model (int id) {
		return PawnController.getPlayer (id).getModel ();
	}

	static LandScript Land (int id) {
		return LandsController.getLand (id);
	}

	/// <summary>
	/// Name of the clip the shared effects source played last; tests compare it with
	/// buttonClickFail to tell that a touch was refused.
	/// </summary>
	static string Played () {
		return SoundEffects.instance.effectsSource.lastPlayed.name;
	}

	/// <summary>
	/// A game of PLAYERS from the start menu, played on to the human's first roll; returns the
	/// first robot after the human.
	/// </summary>
	static AbstractPlayer Start (int players = 2, int seed = 1) {
		// A fresh temporary file for each call keeps settings saved by earlier tests, such as
		// selected_camera, out of this game.
		PlayerPrefs.path = Path.GetTempFileName ();
		PlayerPrefs.SetInt ("numberOfPlayers", players);
		Play.StartGame (seed, true);
		// Plays any robot turns that come first, so every test begins with the human as the
		// current player.
		Play.UntilHumanTurn ();
		return Robot (1);
	}

	static AbstractPlayer Robot (int k) {
		// Seat K places after the human, wrapping round: with 3 players and humanId 2, Robot(1) is
		// seat 0 and Robot(2) is seat 1.
		return Model ((PawnController.humanId + k) % GameManager.instance.numberOfPlayers);
	}

	/// <summary>
	/// What the human pays on LANDID, checked to be what its owner gets.
	/// </summary>
	static int Rent (int landId) {
		AbstractPlayer owner = Model (Land (landId).ownerId);
		// Both balances are read first so the assert can check that what the human loses equals
		// what the owner gains; a rent of zero passes too, with both differences 0.
		int cash = Play.Human.getCash (), ownerCash = owner.getCash ();
		Play.Human.payRent (Land (landId));
		Assert.Equal (cash - Play.Human.getCash (), owner.getCash () - ownerCash);
		return cash - Play.Human.getCash ();
	}

	/// <summary>
	/// The board pieces of MATERIAL (owner marks, houses, hotels) standing on LANDID.
	/// </summary>
	static int Pieces (int landId, string material) {
		int count = 0;
		// Counts every MeshRenderer under the land whose material name matches, so Hotel and House
		// tell which pieces stand after building.
		foreach (MeshRenderer piece in Land (landId).GetComponentsInChildren<MeshRenderer> ())
			if (piece.material != null && piece.material.name == material)
				count++;
		return count;
	}

	static ChanceController.Card Card (string text) {
		// Finds the chance card by its exact text; with no match, Array.Find returns the default
		// value of Card.
		return System.Array.Find (ChanceController.instance.chances, c => c.text == text);
	}

	[Fact]
	public void LandingOnARobotsLotPaysItsRent () {
		AbstractPlayer robot = Start ();
		// A first argument of 0 costs the robot nothing: after the 100 rent it holds exactly
		// 15100.
		robot.buy (0, 6);
		Play.WalkTo (6);
		Assert.Equal (15000 - 100, Play.Human.getCash ());
		Assert.Equal (15000 + 100, robot.getCash ());
		// The human's panel popup shows the 100 paid as -0.10M.
		Assert.Equal ("-0.10M", Play.Text ("InfoPanel0_MiniInfo"));
		Assert.True (Play.Active ("EndTurnButton"));
	}

	[Fact]
	public void RentFollowsGroupsHousesTransportsCompaniesMortgagesAndJail () {
		AbstractPlayer robot = Start ();
		robot.buy (0, 1);
		// Lot 1 alone rents 60; once the robot also holds lot 3 it has the full group and the rent
		// doubles to 120.
		Assert.Equal (60, Rent (1));
		robot.buy (0, 3);
		Assert.Equal (120, Rent (1));
		// Mortgaging lot 3 makes it rent-free and breaks the group bonus, so lot 1 falls back to
		// 60.
		robot.mortgage (3);
		Assert.Equal (0, Rent (3));
		Assert.Equal (60, Rent (1));
		robot.unmortgage (3);
		// changeHouseCount adds to the count: 2 houses give 15 times the base rent, and 2 + 3 = 5,
		// the hotel level, gives 70 times.
		robot.changeHouseCount (1, 2);
		Assert.Equal (60 * 15, Rent (1));
		robot.changeHouseCount (1, 3);
		Assert.Equal (60 * 70, Rent (1));
		int[] transports = { 250, 500, 1000, 2000 };
		// Each transport bought (5, 15, 25, 35) doubles what lot 5 asks: 250, 500, 1000, 2000.
		for (int i = 0; i < 4; i++) {
			robot.buy (0, 5 + i * 10);
			Assert.Equal (transports [i], Rent (5));
		}
		// A mortgaged transport pays nothing and no longer counts, so lot 15 drops to the
		// three-transport 1000.
		robot.mortgage (35);
		Assert.Equal (0, Rent (35));
		Assert.Equal (1000, Rent (15));
		// Company rent is read from lastRoll: 7 × 40 = 280 with one company, doubled to 560 once
		// lot 29 is owned too.
		Registry.setInt ("lastRoll", 7);
		robot.buy (0, 12);
		Assert.Equal (7 * 40, Rent (12));
		robot.buy (0, 29);
		Assert.Equal (2 * 7 * 40, Rent (12));
		// With rentInJail on, a jailed owner still collects; turning it off makes both its company
		// and its street free.
		robot.setInJail (true);
		Assert.Equal (2 * 7 * 40, Rent (29));
		GameManager.instance.rentInJail = false;
		Assert.Equal (0, Rent (29));
		Assert.Equal (0, Rent (1));
	}

	[Fact]
	public void TaxChanceAndParkingShowTheirInfoAndApplyOnOK () {
		// Seed 5 is passed on to the game; each square's effect waits for the OK button: the 2000
		// tax, the card and the 1000 parking payout.
		AbstractPlayer robot = Start (2, 5);
		Play.WalkTo (4);
		Assert.True (Play.Active ("InfoMenu"));
		Assert.Equal ("Tax 1", Play.Text ("InfoMenu_Title"));
		Assert.Equal (15000, Play.Human.getCash ());
		Play.Run ("touch ChanceMenu_OKButton");
		Assert.Equal (13000, Play.Human.getCash ());
		Play.WalkTo (7);
		Assert.Equal ("Chance", Play.Text ("InfoMenu_Title"));
		Assert.Equal ("PLAYER", Play.Text ("InfoMenu_PlayerName"));
		// The card is looked up by its shown text; its othersMoney of 200 moves from the human to
		// the robot only when OK is touched.
		ChanceController.Card card = Card (Play.Text ("InfoMenu_Message"));
		Assert.Equal (200, card.othersMoney);
		Assert.Equal (card.text2, Play.Text ("InfoMenu_Message2"));
		Assert.Equal (Color.red, Play.Get<TextMesh> ("InfoMenu_Message").color);
		Assert.Equal (13000, Play.Human.getCash ());
		Play.Run ("touch ChanceMenu_OKButton");
		Assert.False (Play.Active ("InfoMenu"));
		Assert.Equal (12800, Play.Human.getCash ());
		Assert.Equal (15200, robot.getCash ());
		Play.WalkTo (20);
		Assert.Equal ("Parking", Play.Text ("InfoMenu_Title"));
		Play.Run ("touch ChanceMenu_OKButton");
		Assert.Equal (13800, Play.Human.getCash ());
		Assert.True (Play.Active ("EndTurnButton"));
	}

	[Fact]
	public void EachCardKindDoesItsPart () {
		AbstractPlayer robot = Start ();
		// useCard applies a card without any landing: this one adds 1500.
		ChanceController.useCard (Card ("The bank pays you"));
		Assert.Equal (16500, Play.Human.getCash ());
		ChanceController.useCard (Card ("Jail card"));
		Assert.True (Play.Human.hasJailCard ());
		// The human owns lot 3, so the 3-square move from 0 ends there at no cost.
		Play.Human.buy (0, 3);
		ChanceController.useCard (Card ("Move 3 squares on"));
		Play.Run ("wait 1");
		Assert.Equal (3, PawnController.getCurrentPlayer ().getCurrentPosition ());
		// Holding a jail card does not stop this card; the pawn takes 4.5 s to walk to square 10.
		ChanceController.useCard (Card ("To jail"));
		Assert.True (Play.Human.isInJail ());
		Play.Run ("wait 4.5");
		Assert.Equal (10, PawnController.getCurrentPlayer ().getCurrentPosition ());
		// Moving from 10 to Start passes it and adds 2000: 16500 + 2000 = 18500.
		ChanceController.useCard (Card ("Move to Start"));
		Play.Run ("wait 7.5");
		Assert.Equal (0, PawnController.getCurrentPlayer ().getCurrentPosition ());
		Assert.Equal (18500, Play.Human.getCash ());
		// The robot owns only lot 15, and this card's move charges 500 there.
		robot.buy (0, 15);
		ChanceController.useCard (Card ("Move to Transport 2"));
		Play.Run ("wait 4");
		Assert.Equal (15, PawnController.getCurrentPlayer ().getCurrentPosition ());
		Assert.Equal (18500 - 500, Play.Human.getCash ());
	}

	[Fact]
	public void BuildModeBuysHousesAndSellsThemBackAtHalf () {
		Start ();
		Play.Human.buy (0, 1);
		Play.Human.buy (0, 3);
		// BuildButton enters build mode, where touching lot 1 opens its build menu because the
		// human owns both lots of its group.
		Play.Run ("touch BuildButton", "touch 1");
		Assert.True (Play.Active ("BuildMenu"));
		Assert.Equal ("Street 1", Play.Text ("BuildMenu_Title"));
		// Two houses at 500 each total 1.00M; nothing is built or paid until Close, after which
		// cash is 15000 - 1000.
		Play.Run ("touch BuildMenu_BuyHouseButton", "touch BuildMenu_BuyHouseButton");
		Assert.Equal ("1.00M", Play.Text ("BuildMenu_Total"));
		Assert.True (Play.Active ("BuildMenu_House2"));
		Play.Run ("touch BuildMenu_CloseButton");
		Assert.Equal (2, Land (1).houseCount);
		Assert.Equal (14000, Play.Human.getCash ());
		// Sell turns the total label to GET; one house sells for half its 500, so 14000 + 250 =
		// 14250.
		Play.Run ("touch 1", "touch BuildMenu_SellButton");
		Assert.Equal ("GET", Play.Text ("BuildMenu_TotalLabel"));
		Play.Run ("touch BuildMenu_CloseButton");
		Assert.Equal (1, Land (1).houseCount);
		Assert.Equal (14250, Play.Human.getCash ());
		// BuildFinishButton leaves build mode and brings BuildButton back.
		Play.Run ("touch BuildFinishButton");
		Assert.True (Play.Active ("BuildButton"));
	}

	[Fact]
	public void BuildingNeedsAFullUnmortgagedGroupAndCashAndEndsInAHotel () {
		AbstractPlayer robot = Start ();
		Play.Human.buy (0, 1);
		robot.buy (0, 6);
		// In build mode, lot 1 without its group, the robot's lot 6 and square 5 each leave the
		// menu shut and play the fail sound.
		Play.Run ("touch BuildButton", "touch 1", "touch 6", "touch 5");
		Assert.False (Play.Active ("BuildMenu"));
		Assert.Equal ("buttonClickFail", Played ());
		Play.Human.buy (0, 3);
		// A mortgaged lot in the group also blocks building on lot 1.
		Play.Human.mortgage (3);
		Play.Run ("touch 1");
		Assert.False (Play.Active ("BuildMenu"));
		Play.Human.unmortgage (3);
		// Cash is set to 1400: two 500 houses fit, the third touch fails and the total stays
		// 1.00M.
		Play.Human.addCash (1400 - Play.Human.getCash ());
		Play.Run ("touch 1", "touch BuildMenu_BuyHouseButton", "touch BuildMenu_BuyHouseButton", "touch BuildMenu_BuyHouseButton");
		Assert.Equal ("buttonClickFail", Played ());
		Assert.Equal ("1.00M", Play.Text ("BuildMenu_Total"));
		// Cancel drops the planned houses without any charge.
		Play.Run ("touch BuildMenu_CancelButton");
		Assert.Equal (0, Land (1).houseCount);
		Assert.Equal (1400, Play.Human.getCash ());
		Play.Human.addCash (5000);
		// Build can also be reached from the land info menu; after 4 houses the house button hides
		// and the hotel is offered.
		Play.Run ("touch BuildFinishButton", "touch 1", "touch LandInfoMenu_BuildButton");
		for (int i = 0; i < 4; i++)
			Play.Run ("touch BuildMenu_BuyHouseButton");
		Assert.False (Play.Active ("BuildMenu_BuyHouseButton"));
		// From 6400, four houses and the hotel cost 5 × 500, leaving 3900; a second later the
		// house pieces are gone and one hotel piece stands.
		Play.Run ("touch BuildMenu_BuyHotelButton", "touch BuildMenu_CloseButton", "wait 1");
		Assert.Equal (5, Land (1).houseCount);
		Assert.Equal (3900, Play.Human.getCash ());
		Assert.Equal (1, Pieces (1, "Hotel"));
		Assert.Equal (0, Pieces (1, "House"));
	}

	[Fact]
	public void MortgageModePaysHalfAndUnmortgageCostsATenthMore () {
		Start ();
		Play.Human.buy (0, 1);
		Play.Run ("touch MortgageButton", "touch 1");
		// The mortgage price is half of lot 1's 600, so mortgaging brings cash to 15300.
		Assert.Equal ("0.30M", Play.Text ("MortgageMenu_Price"));
		Play.Run ("touch MortgageMenu_MortgageButton");
		Assert.True (Land (1).isMortgaged);
		Assert.Equal (15300, Play.Human.getCash ());
		Play.Run ("touch 1");
		// Unmortgaging costs a tenth more than was paid, 330, so 15300 - 330 = 14970.
		Assert.Equal ("0.33M", Play.Text ("MortgageMenu_Price"));
		Play.Run ("touch MortgageMenu_UnmortgageButton");
		Assert.False (Land (1).isMortgaged);
		Assert.Equal (14970, Play.Human.getCash ());
		// A second round: mortgaging gives 15270, and after a 2 s wait the unmortgage takes 330,
		// down to 14940, and closes the menu.
		Play.Run ("touch 1", "touch MortgageMenu_MortgageButton", "wait 2", "touch 1", "touch MortgageMenu_UnmortgageButton");
		Assert.False (Play.Active ("MortgageMenu"));
		Assert.Equal (14940, Play.Human.getCash ());
		// Outside mortgage mode a touch on lot 1 opens LandInfoMenu instead.
		Play.Run ("touch MortgageFinishButton", "touch 1");
		Assert.True (Play.Active ("MortgageButton"));
		Assert.True (Play.Active ("LandInfoMenu"));
	}

	[Fact]
	public void HousesInTheGroupBlockMortgageAndUnmortgageNeedsCash () {
		AbstractPlayer robot = Start ();
		Play.Human.buy (0, 1);
		Play.Human.buy (0, 3);
		robot.buy (0, 6);
		Play.Human.changeHouseCount (1, 1);
		// With a house on lot 1, its group-mate lot 3 can't be mortgaged; the robot's lot 6 fails
		// too.
		Play.Run ("touch MortgageButton", "touch 3", "touch 6");
		Assert.False (Play.Active ("MortgageMenu"));
		Assert.Equal ("buttonClickFail", Played ());
		Play.Run ("touch MortgageFinishButton", "touch 3");
		// The land info menu hides its mortgage button for the same lot.
		Assert.False (Play.Active ("LandInfoMenu_MortgageButton"));
		Play.Run ("touch LandInfoMenu_CloseButton");
		Play.Human.changeHouseCount (1, -1);
		Play.Human.mortgage (3);
		// With only 200 cash, the unmortgage touch leaves the menu open, the lot mortgaged and the
		// cash unchanged.
		Play.Human.addCash (200 - Play.Human.getCash ());
		Play.Run ("touch 3");
		Assert.Equal ("UNMORTGAGE", Play.Text ("LandInfoMenu_MortgageButtonText"));
		Play.Run ("touch LandInfoMenu_MortgageButton", "touch MortgageMenu_UnmortgageButton");
		Assert.True (Play.Active ("MortgageMenu"));
		Assert.True (Land (3).isMortgaged);
		Assert.Equal (200, Play.Human.getCash ());
	}

	[Fact]
	public void ALandTouchShowsItsOwnerPricesAndButtons () {
		AbstractPlayer robot = Start ();
		robot.buy (0, 6);
		// A robot's lot shows its owner and prices and offers Trade, but neither Mortgage nor
		// Build.
		Play.Run ("touch 6");
		Assert.True (Play.Active ("LandInfoMenu"));
		Assert.Equal ("ROBOT-A", Play.Text ("LandInfoMenu_OwnerName"));
		Assert.Equal ("Street 3", Play.Text ("LandInfoMenu_Title"));
		Assert.Equal ("1.00M", Play.Text ("LandInfoMenu_Land_Price"));
		Assert.Equal ("0.50M", Play.Text ("LandInfoMenu_Land_Mortgage"));
		Assert.Equal ("0.20M", Play.Text ("LandInfoMenu_Land_GroupRent"));
		Assert.Equal ("7.00M", Play.Text ("LandInfoMenu_Land_HotelRent"));
		Assert.True (Play.Active ("LandInfoMenu_TradeButton"));
		Assert.False (Play.Active ("LandInfoMenu_MortgageButton"));
		Assert.False (Play.Active ("LandInfoMenu_BuildButton"));
		Play.Run ("touch LandInfoMenu_CloseButton");
		Assert.False (Play.Active ("LandInfoMenu"));
	}

	[Fact]
	public void LandInfoFitsTheSquareAndWaitsForTheHumansTurn () {
		Start ();
		Play.Human.buy (0, 1);
		Play.Human.buy (0, 3);
		Play.Run ("touch 1");
		Assert.Equal ("PLAYER", Play.Text ("LandInfoMenu_OwnerName"));
		// On the human's own lot Trade hides while Build and MORTGAGE show.
		Assert.False (Play.Active ("LandInfoMenu_TradeButton"));
		Assert.True (Play.Active ("LandInfoMenu_BuildButton"));
		Assert.Equal ("MORTGAGE", Play.Text ("LandInfoMenu_MortgageButtonText"));
		// A touch on lot 3 while lot 1's menu is open leaves the Street 1 card shown.
		Play.Run ("touch 3");
		Assert.Equal ("Street 1", Play.Text ("LandInfoMenu_Title"));
		// Unowned company 12 shows - as owner and the company layout, without Trade.
		Play.Run ("touch LandInfoMenu_CloseButton", "touch 12");
		Assert.Equal ("-", Play.Text ("LandInfoMenu_OwnerName"));
		Assert.True (Play.Active ("LandInfoMenu_Company"));
		Assert.False (Play.Active ("LandInfoMenu_Land"));
		Assert.False (Play.Active ("LandInfoMenu_TradeButton"));
		// Square 10 shows Jail as its owner label and no mortgage button.
		Play.Run ("touch LandInfoMenu_CloseButton", "touch 10");
		Assert.Equal ("Jail", Play.Text ("LandInfoMenu_OwnerLabel"));
		Assert.False (Play.Active ("LandInfoMenu_MortgageButton"));
		Play.Run ("touch LandInfoMenu_CloseButton");
		Play.WalkTo (10);
		// Once the turn has passed to a robot, a touch on lot 1 opens nothing.
		Play.Run ("touch EndTurnButton", "touch 1");
		Assert.NotEqual (PawnController.humanId, PawnController.getCurrentPlayerIndex ());
		Assert.False (Play.Active ("LandInfoMenu"));
	}

	[Fact]
	public void TradeButtonOffersCashForARobotsLotAndTheRobotAgrees () {
		AbstractPlayer robot = Start ();
		robot.buy (0, 1);
		// In a two-player game TradeButton2 and TradeButton3 stay hidden.
		Assert.False (Play.Active ("TradeButton2"));
		Assert.False (Play.Active ("TradeButton3"));
		// TradeButton plus the robot's id opens the trade and stops game time.
		Play.Run ("touch TradeButton" + robot.getId ());
		Assert.Equal ("TRADE WITH ROBOT-A", Play.Text ("TradeMenu_Title"));
		Assert.Equal (0f, Time.timeScale);
		// Keypad 3 offers 3.00M, that is 3000, for lot 1, valued at 0.60M; the robot agrees,
		// leaving 15000 - 3000 and 15000 + 3000.
		Play.Run ("touch TradeMenu_R_1", "touch TradeMenu_ChangeGiveButton", "touch MoneyInput_3Button", "touch TradeMenu_MoneyInputOKButton");
		Assert.Equal ("3.00M", Play.Text ("TradeMenu_GiveCash"));
		Assert.Equal ("Total Value: 0.60M", Play.Text ("TradeMenu_GetValue"));
		Play.Run ("touch TradeMenu_SubmitButton");
		Assert.False (Play.Active ("TradeMenu"));
		Assert.Equal (PawnController.humanId, Land (1).ownerId);
		Assert.Equal (12000, Play.Human.getCash ());
		Assert.Equal (18000, robot.getCash ());
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TradeRefusalCashLimitHousedLotsAndCancel () {
		AbstractPlayer robot = Start ();
		robot.buy (0, 1);
		robot.buy (0, 6);
		robot.buy (0, 8);
		robot.buy (0, 9);
		robot.changeHouseCount (6, 1);
		Play.Human.buy (0, 3);
		Play.Run ("touch 1", "touch LandInfoMenu_TradeButton");
		Assert.Equal ("Total Value: 0.60M", Play.Text ("TradeMenu_GetValue"));
		// Offering lot 3 alone for lot 1 is refused and nothing changes hands.
		Play.Run ("touch TradeMenu_L_3", "touch TradeMenu_SubmitButton");
		Assert.True (Play.Active ("TradeMenu_NegativeResult"));
		Assert.Equal (robot.getId (), Land (1).ownerId);
		// After OK, touching lot 3 again takes it off the offer; lot 8, in the robot's holdings
		// where lot 6 has a house, is refused with the fail sound.
		Play.Run ("touch TradeMenu_NegativeReultOKButton", "touch TradeMenu_L_3", "touch TradeMenu_R_8");
		Assert.Equal ("buttonClickFail", Played ());
		Assert.Equal ("Total Value: 0.00M", Play.Text ("TradeMenu_GiveValue"));
		Assert.Equal ("Total Value: 0.60M", Play.Text ("TradeMenu_GetValue"));
		// Typing 16, more than the 15000 held, keeps the keypad open and leaves the give cash at
		// 0.
		Play.Run ("touch TradeMenu_ChangeGiveButton", "touch MoneyInput_1Button", "touch MoneyInput_6Button", "touch TradeMenu_MoneyInputOKButton");
		Assert.True (Play.Active ("TradeMenu_Keypad"));
		Assert.Equal ("0.00M", Play.Text ("TradeMenu_GiveCash"));
		// Clearing the entry and cancelling closes the menu with no change and restores game time.
		Play.Run ("touch MoneyInput_DeleteButton", "touch TradeMenu_MoneyInputOKButton", "touch TradeMenu_CancelButton");
		Assert.False (Play.Active ("TradeMenu"));
		Assert.Equal (robot.getId (), Land (1).ownerId);
		Assert.Equal (15000, Play.Human.getCash ());
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void AHumanBelowZeroDeclaresBankruptcyAndSeesGameOver () {
		AbstractPlayer robot = Start ();
		robot.buy (0, 6);
		// 15000 - 14950 leaves 50, so the 100 rent puts the human at -50 and only the bankrupt
		// button is offered.
		Play.Human.addCash (-14950);
		Play.WalkTo (6);
		Assert.True (Play.Active ("BankruptButton"));
		Assert.False (Play.Active ("EndTurnButton"));
		// The robot is listed first with 16.10M, its 15100 cash plus lot 6's 1000 price; the human
		// shows as Bankrupt, and there is no third row.
		Play.Run ("touch BankruptButton", "wait 1.5");
		Assert.Equal ("GAME OVER", Play.Text ("WinLooseMenu_Title"));
		Assert.Equal (PawnController.instance.materials [robot.getId ()], Play.Get<MeshRenderer> ("WinLooseMenu_Pawn0").material);
		Assert.Equal ("Net Worth: 16.10M", Play.Text ("WinLooseMenu_NetWorth0"));
		Assert.Equal ("Bankrupt", Play.Text ("WinLooseMenu_NetWorth1"));
		Assert.False (Play.Active ("WinLooseMenu_NetWorth2"));
	}

	[Fact]
	public void TheBankruptButtonGoesWhenCashIsBack () {
		Start ();
		Play.Human.buy (0, 1);
		// Cash is 15000 - 15100 = -100, so the bankrupt button shows; the 300 from mortgaging lot
		// 1 lifts cash above zero and EndTurn returns.
		Play.Human.addCash (-15100);
		Play.WalkTo (10);
		Assert.True (Play.Active ("BankruptButton"));
		Play.Run ("touch MortgageButton", "touch 1", "touch MortgageMenu_MortgageButton", "wait 0.6");
		Assert.False (Play.Active ("BankruptButton"));
		Assert.True (Play.Active ("EndTurnButton"));
	}

	[Fact]
	public void RobotsThatCannotPayGoBankruptAndTheLastOneOutIsAWin () {
		// With three players, Robot(1) and Robot(2) are the two robots.
		AbstractPlayer robot = Start (3);
		AbstractPlayer other = Robot (2);
		robot.buy (0, 1);
		robot.buy (0, 3);
		robot.changeHouseCount (1, 2);
		robot.buy (0, 5);
		robot.mortgage (5);
		// At -15000, doTurnFinishActions declares the robot bankrupt, returns its lots to the bank
		// (-1) with houses removed and mortgages cleared, and hides its pawn.
		robot.addCash (-30000);
		robot.doTurnFinishActions ();
		Assert.True (robot.isBankrupt);
		Assert.Equal (-1, Land (1).ownerId);
		Assert.Equal (0, Land (1).houseCount);
		Assert.False (Land (5).isMortgaged);
		Assert.False (PawnController.getPlayer (robot.getId ()).gameObject.activeSelf);
		Assert.True (Play.Active ("InfoPanel1_Bankrupt"));
		Assert.Equal ("ROBOT-A", Play.Text ("BankruptMenu_PlayerName"));
		// The bankrupt notice stops game time until OK.
		Assert.Equal (0f, Time.timeScale);
		Play.Run ("touch BankruptMenu_OKButton", "wait 1");
		Assert.False (Play.Active ("BankruptMenu"));
		Assert.Equal (1f, Time.timeScale);
		other.buy (0, 6);
		// At -200, the other robot mortgages lot 6 and so stays in the game.
		other.addCash (-15200);
		other.doTurnFinishActions ();
		Assert.False (other.isBankrupt);
		Assert.True (Land (6).isMortgaged);
		// When the second robot goes, the human is the last one left: there is no bankrupt notice,
		// and after 2.2 s the win screen lists the human, then the later loser above the earlier.
		other.addCash (-30000);
		other.doTurnFinishActions ();
		Assert.True (other.isBankrupt);
		Assert.False (Play.Active ("BankruptMenu"));
		Play.Run ("wait 2.2");
		Assert.Equal ("YOU WON", Play.Text ("WinLooseMenu_Title"));
		Assert.StartsWith ("Net Worth", Play.Text ("WinLooseMenu_NetWorth0"));
		Assert.Equal (PawnController.instance.materials [other.getId ()], Play.Get<MeshRenderer> ("WinLooseMenu_Pawn1").material);
		Assert.Equal (PawnController.instance.materials [robot.getId ()], Play.Get<MeshRenderer> ("WinLooseMenu_Pawn2").material);
		Assert.Equal ("Bankrupt", Play.Text ("WinLooseMenu_NetWorth2"));
	}

	[Fact]
	public void EscapePausesGameTimeWithMusicUntilResume () {
		Start ();
		Play.Run ("key Escape");
		Assert.True (Play.Active ("PauseMenu"));
		// Time.time is sampled to show it does not advance during a 1 s wait while paused.
		float time = Time.time;
		Play.Run ("wait 1");
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (time, Time.time);
		// The GameMusic source is on while paused and off again after Resume.
		Assert.True (Play.Get<AudioSource> ("GameMusic").enabled);
		Play.Run ("touch PauseMenu_ResumeButton", "wait 1");
		Assert.False (Play.Active ("PauseMenu"));
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Play.Get<AudioSource> ("GameMusic").enabled);
	}

	[Fact]
	public void PauseButtonEscapeInPopupsQuitAndNewGame () {
		Play.Launch ("game");
		// Escape on the start menu, with no game running, asks the host to quit.
		Play.Run ("key Escape");
		Assert.True (Host.quitRequested);
		Start ();
		// Escape is refused while the land info menu or the tax info is open.
		Play.Run ("touch 1", "key Escape");
		Assert.False (Play.Active ("PauseMenu"));
		Assert.Equal ("buttonClickFail", Played ());
		Play.Run ("touch LandInfoMenu_CloseButton");
		Play.WalkTo (4);
		Play.Run ("key Escape");
		Assert.False (Play.Active ("PauseMenu"));
		Assert.Equal ("buttonClickFail", Played ());
		// After OK, PauseButton then Escape closes the pause menu, and a second PauseButton touch
		// closes it too.
		Play.Run ("touch ChanceMenu_OKButton", "touch PauseButton", "key Escape");
		Assert.False (Play.Active ("PauseMenu"));
		Play.Run ("touch PauseButton", "touch PauseButton");
		Assert.False (Play.Active ("PauseMenu"));
		Assert.Equal (1f, Time.timeScale);
		Play.Human.buy (0, 1);
		// Quit requests quit; New Game then clears ownership, returns to the start menu and
		// restores game time.
		Play.Run ("touch PauseButton", "touch PauseMenu_QuitButton");
		Assert.True (Host.quitRequested);
		Play.Run ("touch PauseMenu_NewGameButton", "wait 0.1");
		Assert.Equal (-1, Land (1).ownerId);
		Assert.True (Play.Active ("StartMenu"));
		Assert.False (Play.Active ("GameUI"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void SwitchCameraChangesTheBoardCameraAndIsBackOnTheNextLaunch () {
		Start ();
		// Switching from camera 0 turns camera and light 1 on and saves the choice as
		// selected_camera.
		Play.Run ("touch SwitchCameraButton");
		Assert.False (Play.Get<Camera> ("BoardCamera0").enabled);
		Assert.False (Play.Get<Light> ("BoardLight0").enabled);
		Assert.True (Play.Get<Camera> ("BoardCamera1").enabled);
		Assert.True (Play.Get<Light> ("BoardLight1").enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("selected_camera"));
		Play.Run ("touch 1");
		Assert.True (Play.Active ("LandInfoMenu"));
		// A new StartGame, with PlayerPrefs still holding 1, opens on camera 1.
		Play.StartGame (1, true);
		Assert.True (Play.Get<Camera> ("BoardCamera1").enabled);
		Assert.False (Play.Get<Camera> ("BoardCamera0").enabled);
		// Two more touches bring the choice back to 0, with light 2 off.
		Play.Run ("touch SwitchCameraButton", "touch SwitchCameraButton");
		Assert.True (Play.Get<Camera> ("BoardCamera0").enabled);
		Assert.True (Play.Get<Light> ("BoardLight0").enabled);
		Assert.False (Play.Get<Light> ("BoardLight2").enabled);
		Assert.Equal (0, PlayerPrefs.GetInt ("selected_camera"));
	}

	[Fact]
	public void CashPopupsFadeAndLandCardsShowAndHide () {
		AbstractPlayer robot = Start ();
		Play.WalkTo (1);
		Play.Run ("touch BuyMenu_BuyButton");
		TextMesh mini = Play.Get<TextMesh> ("InfoPanel0_MiniInfo");
		Transform card = Play.Obj ("InfoPanel0_Card1").transform;
		Assert.Equal ("-0.60M", mini.text);
		// Right after the purchase the popup is red and still mostly transparent, and lot 1's card
		// shows on the human's panel.
		Assert.Equal (MiniInfoScript.RED.r, mini.color.r);
		Assert.True (mini.color.a < 0.5f);
		Assert.True (card.GetComponent<MeshRenderer> ().enabled);
		// After 3.5 s the popup text is no longer drawn and the card has settled at half scale on
		// z = 0.
		Play.Run ("wait 3.5");
		Assert.DoesNotContain ("InfoPanel0_MiniInfo: -0.60M", Program.Texts ());
		Assert.Equal (0.5f, card.localScale.x, 3);
		Assert.Equal (0f, card.position.z, 3);
		// robot.buy(600, 1) on the human's lot shows +0.60M in green on the human's popup, still
		// visible half a second later.
		robot.buy (600, 1);
		Assert.Equal ("+0.60M", mini.text);
		Assert.Equal (MiniInfoScript.GREEN.g, mini.color.g);
		Play.Run ("wait 0.5");
		Assert.True (mini.color.a > 0);
		// Later the human's card for lot 1 hides and the robot's panel shows it.
		Play.Run ("wait 3.5");
		Assert.False (card.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (0.5f, card.localScale.x, 3);
		Assert.True (Play.Get<MeshRenderer> ("InfoPanel1_Card1").enabled);
	}

	[Fact]
	public void SoundsPlayForButtonsStepsAndTheJailWalk () {
		Start ();
		Play.Run ("touch SwitchCameraButton");
		Assert.Equal ("SwitchCamera", Played ());
		Play.Run ("touch BuildButton");
		Assert.Equal ("buttonClick2", Played ());
		AudioSource step = PawnController.getCurrentPlayer ().GetComponent<AudioSource> ();
		AudioSource loop = SoundEffects.instance.loopSource;
		Play.Run ("touch BuildFinishButton");
		Play.WalkTo (30);
		// The pawn's own AudioSource plays once per square: walking from 0 to 30 counts 30.
		Assert.Equal (30, step.playCount);
		// Square 30 starts the police loop at 0.15 volume; it has stopped within 7 s.
		Assert.True (loop.isPlaying);
		Assert.Equal ("police", loop.clip.name);
		Assert.Equal (0.15f, loop.volume, 3);
		Play.Run ("wait 7");
		Assert.False (loop.isPlaying);
	}

	[Fact]
	public void PlayerMessageAnchorPulseAndDebugLog () {
		Start ();
		PlayerUIMessageScript message = Play.Get<PlayerUIMessageScript> ("PlayerUIMessage");
		Assert.False (Play.Active ("PlayerUIMessage"));
		// A message shown with a colour stays about 2 s: seen at 1.9 s, gone at 2.1 s.
		message.show ("HELLO", Color.red);
		Assert.Equal ("HELLO", Play.Text ("PlayerUIMessage"));
		Play.Run ("wait 1.9");
		Assert.True (Play.Active ("PlayerUIMessage"));
		Play.Run ("wait 0.2");
		Assert.False (Play.Active ("PlayerUIMessage"));
		// With a time of 3 it is still up at 2.5 s and keeps the earlier red.
		message.show ("BYE", 3f);
		Play.Run ("wait 2.5");
		Assert.True (Play.Active ("PlayerUIMessage"));
		Assert.Equal (Color.red, Play.Get<TextMesh> ("PlayerUIMessage").color);
		// RightSide sits on x at half the screen's aspect ratio.
		Assert.Equal ((float)Screen.width / Screen.height / 2, Play.Obj ("RightSide").transform.position.x, 3);
		Transform roll = Play.Obj ("RollButton").transform;
		float max = 0, min = 10;
		// Sampling the roll button over 1.5 s catches its pulse between scale 3 and 3.5.
		for (int i = 0; i < 150; i++) {
			Play.Run ("wait 0.01");
			max = Mathf.Max (max, roll.localScale.x);
			min = Mathf.Min (min, roll.localScale.x);
		}
		Assert.InRange (max, 3.49f, 3.5f);
		Assert.InRange (min, 3f, 3.01f);
		// After a frame, the logged text shows as a GUI label keyed Debuger with a leading
		// newline.
		Debuger.Log ("rolled");
		Play.Run ("wait 0.01");
		Assert.Contains (new System.Collections.Generic.KeyValuePair<string, string> ("Debuger", "\nrolled"), Host.GuiLabels);
	}
}
