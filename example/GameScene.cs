// Builds scene `game` as its Unity scene would hold it: the input manager, the board cameras with
// their lights and the UI camera, the 40 lands on a 10x10 ring with their data and the templates
// dropped on them, the pawns with their dice, the chance and chest decks, sounds, and the game UI
// with every popup, panel and button its scripts match by name. Art is blank placeholders.
using System.Reflection;
using UnityEngine;
// Inside GameScene the name Build means the method below, so the helpers go by another name.
using Make = Build;

/// <summary>
/// Build assembles the scene in a fixed order: input manager, board cameras with their lights, UI
/// camera, sounds, board, card decks, pawns with their dice and then menus, followed by the camera
/// switcher, music, ads and debug objects. Board reads the squares string in id order, keeping a
/// running count per kind, so each street or tax square takes the next entry of its table. Every
/// touchable button comes from Make.Button, which shares one slot counter, so buttons land in
/// separate places in the order they are made. Pawns must run before Menus, because GameUI fills
/// the controller's info panels.
/// </summary>
public static class GameScene {
	// One letter per square, its LandScript.LandType at the same place in kinds: L Land, S Start,
	// C Chance, H Chest, J Jail, G GoToJail, T Transport, U Company, X Tax, P Parking.
	const string squares = "SLHLXTLCLL" + "JLULLTLHLL" + "PLCLLTLLLU" + "GLLHLTCLXL";
	/// <summary>
	/// titles uses the same numbering as kinds, e.g. 'T' is 6 in both, giving 'Transport'.
	/// </summary>
	const string kinds = "LSCHJGTUXP";
	static readonly string[] titles = { "Street", "Start", "Chance", "Chest", "Jail", "Go To Jail", "Transport", "Company", "Tax", "Parking" };
	/// <summary>
	/// One price per street, taken in board order by the street count, so it needs an entry for
	/// each of the 22 L letters in squares; e.g. square 1, the first street, costs 600 and square
	/// 39, the 22nd, costs 4000.
	/// </summary>
	static readonly int[] lotPrices = { 600, 600, 1000, 1000, 1200, 1400, 1400, 1600, 1800, 1800, 2000, 2200, 2200, 2400, 2600, 2600, 2800, 3000, 3000, 3200, 3500, 4000 };
	/// <summary>
	/// Streets are dealt into groups of these sizes in board order, and the sizes sum to the 22
	/// streets: squares 1 and 3 form group 0, squares 6, 8 and 9 group 1, and squares 37 and 39
	/// group 7.
	/// </summary>
	static readonly int[] groupSizes = { 2, 3, 3, 3, 3, 3, 3, 2 };
	/// <summary>
	/// Five multipliers of a street's base rent, one per entry of its houseRents; a 600 street with
	/// rent 60 gets 300, 900, 2100, 3000 and 4200.
	/// </summary>
	static readonly int[] houseRentTimes = { 5, 15, 35, 50, 70 };
	/// <summary>
	/// Read by the tax count: the first X square (4) charges 2000, the second (38) 1000.
	/// </summary>
	static readonly int[] taxes = { 2000, 1000 };
	/// <summary>
	/// Indexed by player, like colorNames, the pawn materials and the owner marks; Pawns gives
	/// PawnController a clone of this array.
	/// </summary>
	static readonly Color[] colors = { new Color (1, 0, 0), new Color (0, 0.3f, 1), new Color (0, 0.8f, 0), new Color (1, 0.9f, 0) };
	static readonly string[] colorNames = { "Red", "Blue", "Green", "Yellow" };
	// Each board camera looks down at the board's centre leaning towards -x, so the UI plane far
	// off at +x lies behind it and only the UI camera sees (and touches) the UI.
	static readonly Vector3[] cameraAngles = { new Vector3 (80, 270, 0), new Vector3 (70, 225, 0), new Vector3 (60, 315, 0) };
	/// <summary>
	/// Paired by index with cameraAngles, whose length sets how many cameras Build makes, so this
	/// needs at least as many entries.
	/// </summary>
	static readonly Vector3[] cameraPositions = { new Vector3 (8.47f, 19.7f, 5), new Vector3 (9.84f, 18.79f, 9.84f), new Vector3 (12.07f, 17.32f, -2.07f) };
	/// <summary>
	/// World origin of the menu root and of every popup, out in the UI area at +x, far from the
	/// board near the origin.
	/// </summary>
	static readonly Vector3 ui = new Vector3 (1140, 40, 0);

	public static void Build () {
		// Restarting the counter at 0 puts the first button below at (1100, 0, 0) on every build,
		// and the 21st at (1100, 4, 0).
		Make.ResetSlots ();
		Make.Obj ("InputManager", null).AddComponent<InputManager> ();
		// Each light is made a child of its camera at the camera's own position, so it moves with
		// it.
		Camera[] cameras = new Camera[cameraAngles.Length];
		Light[] lights = new Light[cameraAngles.Length];
		for (int i = 0; i < cameras.Length; i++) {
			GameObject boardCamera = Make.Obj ("BoardCamera" + i, null, cameraPositions [i]);
			boardCamera.transform.rotation = Quaternion.Euler (cameraAngles [i].x, cameraAngles [i].y, cameraAngles [i].z);
			cameras [i] = boardCamera.AddComponent<Camera> ();
			lights [i] = Make.Obj ("BoardLight" + i, boardCamera.transform, cameraPositions [i]).AddComponent<Light> ();
		}
		// After the board cameras: looking along +z at y 0 it also meets the front row of lands,
		// and a touch goes through the first camera (in creation order) that sees its target.
		Make.Obj ("UICamera", null, Make.uiCameraPosition).AddComponent<Camera> ();
		Sounds ();
		Board ();
		Cards ();
		// Menus takes the controller so GameUI can fill its infoPanels.
		PawnController pawns = Pawns ();
		Menus (pawns);
		ChangeCameraScript changer = Make.Obj ("ChangeCameraScript", null).AddComponent<ChangeCameraScript> ();
		// The switcher gets only the board cameras and their lights, with index 0 as the default;
		// the UI camera is not in its list.
		changer.cameras = cameras;
		changer.lights = lights;
		changer.defaultCameraIndex = 0;
		GameObject music = Make.Obj ("GameMusic", null);
		AudioSource musicSource = music.AddComponent<AudioSource> ();
		musicSource.clip = Make.Clip ("GameMusic");
		musicSource.loop = true;
		musicSource.enabled = false;
		music.AddComponent<GameMusicScript> ();
		Make.Obj ("AdsController", null).AddComponent<AdsController> ();
		Make.Obj ("Debuger", null).AddComponent<Debuger> ().guiMode = true;
	}

	/// <summary>
	/// Fills every public AudioClip field of SoundEffects by reflection with a blank clip named
	/// after the field, e.g. police gets a clip named 'police', so a new clip field there needs no
	/// change here.
	/// </summary>
	static void Sounds () {
		GameObject go = Make.Obj ("SoundEffects", null);
		SoundEffects sounds = go.AddComponent<SoundEffects> ();
		// The first source added is the one-shot effects source and the second the loop source, so
		// restarting the loop leaves effects playing.
		sounds.effectsSource = go.AddComponent<AudioSource> ();
		sounds.loopSource = go.AddComponent<AudioSource> ();
		foreach (FieldInfo field in typeof(SoundEffects).GetFields ())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue (sounds, Make.Clip (field.Name));
	}

	/// <summary>
	/// True for L, T and U squares, the 28 ids a player can own; InfoPanel and TradeMenu make land
	/// cards and trade buttons only for these.
	/// </summary>
	static bool Ownable (int id) {
		return "LTU".IndexOf (squares [id]) >= 0;
	}

	static void Board () {
		GameObject go = Make.Obj ("LandsController", null);
		LandsController lands = go.AddComponent<LandsController> ();
		int[] counts = new int[kinds.Length];
		int group = 0, inGroup = 0;
		// counts holds how many squares of each kind came before, and group and inGroup carry the
		// street grouping across the loop.
		for (int i = 0; i < 40; i++) {
			int k = i % 10;
			// Lays the 40 squares on a 10-unit square ring, ten ids per side, each side starting
			// at a corner: square 0 at (0, 0, 0), 10 at (0, 0, 10), 20 at (10, 0, 10), 30 at (10,
			// 0, 0) and 39 at (1, 0, 0), beside square 0.
			Vector3 at = i < 10 ? new Vector3 (0, 0, k) : i < 20 ? new Vector3 (k, 0, 10) : i < 30 ? new Vector3 (10, 0, 10 - k) : new Vector3 (10 - k, 0, 0);
			GameObject square = Make.Obj (i.ToString (), go.transform, at);
			square.tag = "LandBoardItem";
			square.transform.localScale = new Vector3 (1, 0.1f, 1);
			square.AddComponent<MeshRenderer> ();
			square.AddComponent<BoxCollider> ();
			LandScript land = square.AddComponent<LandScript> ();
			land.id = i;
			int kind = kinds.IndexOf (squares [i]);
			land.type = (LandScript.LandType)kind;
			// number is this square's 1-based place among squares of its kind, e.g. 2 for square
			// 15, the second T.
			int number = ++counts [kind];
			// Only streets, transports, companies and taxes get the number in their title, e.g.
			// 'Company 2' for square 29; the three Chance and three Chest squares share a bare
			// title.
			land.title = "LTUX".IndexOf (squares [i]) >= 0 ? titles [kind] + " " + number : titles [kind];
			// Every square starts with an empty, not null, house rent table; only streets replace
			// it.
			land.houseRents = new int[0];
			switch (land.type) {
			case LandScript.LandType.Land:
				// Rent is a tenth of the price in integer division: the 600 lots rent for 60, the
				// 3500 lot for 350.
				land.price = lotPrices [number - 1];
				land.rent = land.price / 10;
				// House price steps up by board side: 500 for ids 0 to 9, 1000 for 10 to 19, 1500
				// for 20 to 29 and 2000 for 30 to 39.
				land.housePrice = 500 * (i / 10 + 1);
				land.houseRents = new int[houseRentTimes.Length];
				for (int j = 0; j < houseRentTimes.Length; j++)
					land.houseRents [j] = land.rent * houseRentTimes [j];
				land.group = group;
				// Once the current group holds its full size, the next street opens the next
				// group; e.g. square 3 fills group 0 (size 2), so square 6 starts group 1.
				if (++inGroup == groupSizes [group]) {
					group++;
					inGroup = 0;
				}
				break;
			case LandScript.LandType.Transport:
				land.price = 2000;
				land.rent = 250;
				break;
			case LandScript.LandType.Company:
				land.price = 1500;
				land.rent = 40;
				break;
			case LandScript.LandType.Tax:
				land.tax = taxes [number - 1];
				break;
			case LandScript.LandType.Jail:
				land.tax = 500;
				break;
			case LandScript.LandType.Parking:
				land.bonus = 1000;
				break;
			}
			// Every square gets its own blank popup material named after its title, so the Chance
			// squares get separate materials with the same name.
			land.popupImage = Make.Blank (land.title);
		}
		lands.ownerMarks = new GameObject[4];
		// One owner mark template per player colour, touchable like the squares.
		for (int i = 0; i < 4; i++)
			lands.ownerMarks [i] = BoardTemplate ("OwnerMark" + colorNames [i], true);
		lands.mortgageBlock = BoardTemplate ("MortgageBlock", true);
		// LandScript scales houses and hotels for a model's small mesh (25 to 35 units in the
		// stand-in, whose boxes are the scale): they get no collider, which would cover the board
		// and take the touches meant for the lands, and they come to rest on the board's base.
		lands.houseObject = BoardTemplate ("House", false);
		lands.hotelObject = BoardTemplate ("Hotel", false);
		// The base's centre at 4.5 and width 12 span -1.5 to 10.5 in x and z, under every square
		// of the ring, whose unit boxes span -0.5 to 10.5; it lies 3 units below them.
		GameObject board = Make.Obj ("Board", null, new Vector3 (4.5f, -3, 4.5f));
		board.transform.localScale = new Vector3 (12, 1, 12);
		board.AddComponent<MeshRenderer> ();
		board.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// An inactive object with a blank material at its parent's position, or at the origin with no
	/// parent; being inactive, it neither renders nor takes touches.
	/// </summary>
	static GameObject Template (string name, Transform parent) {
		GameObject go = Make.Obj (name, parent, parent != null ? parent.position : Vector3.zero);
		go.AddComponent<MeshRenderer> ().material = Make.Blank (name);
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// A template at the origin, tagged like the board squares and given a Rigidbody; only a
	/// touchable one also gets a collider.
	/// </summary>
	static GameObject BoardTemplate (string name, bool touchable) {
		GameObject go = Template (name, null);
		go.tag = "LandBoardItem";
		go.AddComponent<Rigidbody> ();
		if (touchable)
			go.AddComponent<BoxCollider> ();
		return go;
	}

	static ChanceController.Card Money (string text, string text2, int own, int others) {
		ChanceController.Card card = new ChanceController.Card ();
		card.text = text;
		card.text2 = text2;
		card.ownMoney = own;
		card.othersMoney = others;
		// Sign is from the drawer's side: money received (own above 0) or paid in by others
		// (others below 0) is positive and the reverse negative; e.g. own 0, others -200 is
		// positive, and own 0, others 0 is neither.
		card.isPositive = own > 0 || others < 0;
		card.isNegative = own < 0 || others > 0;
		return card;
	}

	static ChanceController.Card Move (string text, string text2, int steps, int toLand, bool payDouble) {
		ChanceController.Card card = new ChanceController.Card ();
		card.text = text;
		card.text2 = text2;
		card.moveCard = true;
		card.moveSteps = steps;
		card.moveToLand = toLand;
		card.payDouble = payDouble;
		// Only a move with no steps to land 0, the move to Start, is positive, and only a
		// double-rent move is negative, so 'Move 3 squares on' is neither.
		card.isPositive = steps == 0 && toLand == 0;
		card.isNegative = payDouble;
		return card;
	}

	static ChanceController.Card Jail (string text, string text2, bool outOfJail) {
		ChanceController.Card card = new ChanceController.Card ();
		card.text = text;
		card.text2 = text2;
		card.outOfJailCard = outOfJail;
		card.goToJailCard = !outOfJail;
		card.isPositive = outOfJail;
		card.isNegative = !outOfJail;
		return card;
	}

	static void Cards () {
		ChanceController chance = Make.Obj ("ChanceController", null).AddComponent<ChanceController> ();
		// The Chance deck's last card moves to Transport 2 on square 15 and the Chest deck's to
		// Transport 1 on square 5, the second and first T in squares; the decks are otherwise
		// alike.
		chance.chances = Deck (2, 15);
		chance.chests = Deck (1, 5);
	}

	/// <summary>
	/// One card of each kind; the last one moves to TRANSPORT (square SQUARE) for double rent.
	/// </summary>
	static ChanceController.Card[] Deck (int transport, int square) {
		// Nine cards in a fixed order: four money, two jail and three move cards, each taking its
		// sign from its helper's rule.
		return new ChanceController.Card[] {
			Money ("The bank pays you", "Collect 1.50M", 1500, 0),
			Money ("You pay the bank", "Pay 0.50M", -500, 0),
			Money ("You pay each player", "Pay each player 0.20M", 0, 200),
			Money ("Each player pays you", "Collect 0.20M from each player", 0, -200),
			Jail ("Jail card", "Keep it to leave jail once", true),
			Jail ("To jail", "Move to jail", false),
			Move ("Move 3 squares on", string.Empty, 3, 0, false),
			Move ("Move to Start", "Collect 2.00M", 0, 0, false),
			Move ("Move to Transport " + transport, "Pay its owner double rent", 0, square, true)
		};
	}

	static PawnController Pawns () {
		GameObject go = Make.Obj ("PawnController", null);
		PawnController pawns = go.AddComponent<PawnController> ();
		// Pawns, materials and colours are indexed by player id, as InfoPanelScript.activate reads
		// colors[playerId] and materials[playerId].
		pawns.pawns = new PawnScript[4];
		pawns.colors = (Color[])colors.Clone ();
		pawns.materials = new Material[4];
		for (int i = 0; i < 4; i++) {
			pawns.materials [i] = Make.Blank ("Pawn" + colorNames [i]);
			// Puts the four pawns in a 2 by 2 grid, 0.3 apart, around square 0: pawn 0 at (-0.15,
			// 0.5, -0.15) and pawn 3 at (0.15, 0.5, 0.15).
			GameObject pawn = Make.Obj ("Pawn" + i, go.transform, new Vector3 (i % 2 * 0.3f - 0.15f, 0.5f, i / 2 * 0.3f - 0.15f));
			pawn.AddComponent<MeshRenderer> ().material = pawns.materials [i];
			pawn.AddComponent<AudioSource> ().clip = Make.Clip ("PawnStep");
			pawns.pawns [i] = pawn.AddComponent<PawnScript> ();
			pawn.SetActive (false);
		}
		// Two six-sided dice types and four colours, with the table centre at (20, 0, -50), far
		// off the board at -z; the PawnController object receives RollComplete.
		pawns.diceController = Make.DiceOnTable ("DiceController", new Vector3 (5, 5, -50), go, new int[] { 6, 6 }, 4);
		// With doubles reported, RollComplete gets a Vector2 of the total and 1 when exactly two
		// dice show the same value, e.g. 4 and 4 give (8, 1) and 3 and 5 give (8, 0).
		pawns.diceController.reportDoubles = true;
		return pawns;
	}

	static GameObject Popup (string name, Transform parent) {
		// Every popup is placed at ui and starts inactive, so it is neither seen nor touched until
		// something activates it.
		GameObject go = Make.Obj (name, parent, ui);
		go.SetActive (false);
		return go;
	}

	static Transform Group (string name, Transform parent) {
		// An empty object at its parent's position; parent must not be null, as its position is
		// read.
		return Make.Obj (name, parent, parent.position).transform;
	}

	static MeshRenderer Image (string name, Transform parent) {
		// A renderer with a blank material named after it, at its parent's position; parent must
		// not be null.
		MeshRenderer renderer = Make.Obj (name, parent, parent.position).AddComponent<MeshRenderer> ();
		renderer.material = Make.Blank (name);
		return renderer;
	}

	static GameObject Hidden (GameObject go) {
		// Returns the object it hides, so it can wrap a build call inline.
		go.SetActive (false);
		return go;
	}

	static void Menus (PawnController pawns) {
		GameObject go = Make.Obj ("GameMenuController", null, ui);
		GameMenuController menu = go.AddComponent<GameMenuController> ();
		Transform root = go.transform;
		menu.miniInfo = Make.Text ("MiniInfo", root, string.Empty).gameObject.AddComponent<MiniInfoScript> ();
		Make.Text ("PlayerUIMessage", root, string.Empty).gameObject.AddComponent<PlayerUIMessageScript> ();
		GameMenuController.Popups popups = new GameMenuController.Popups ();
		// First of the popups: its Update reads the clicked name before the others clear it.
		popups.tradeMenu = TradeMenu (root);
		// GameUI also fills the pawn controller's info panels.
		popups.gameUI = GameUI (root, menu, pawns);
		popups.startMenu = StartMenu (root);
		popups.queueMenu = QueueMenu (root);
		popups.pauseMenu = PauseMenu (root);
		popups.buyMenu = BuyMenu (root);
		popups.auctionMenu = AuctionMenu (root);
		popups.tradeInfoMenu = TradeInfoMenu (root);
		popups.landInfoMenu = LandInfoMenu (root);
		popups.mortgageMenu = MortgageMenu (root);
		popups.buildMenu = BuildMenu (root);
		popups.infoMenu = InfoMenu (root);
		popups.jailMenu = JailMenu (root);
		popups.bankruptMenu = BankruptMenu (root);
		popups.winLooseMenu = WinLooseMenu (root);
		popups.loadingPage = Popup ("LoadingPage", root);
		Make.Text ("LoadingPage_Text", popups.loadingPage.transform, "LOADING...");
		menu.popups = popups;
	}

	static GameObject GameUI (Transform root, GameMenuController menu, PawnController pawns) {
		GameObject go = Popup ("GameUI", root);
		Transform t = go.transform;
		// The roll, end-turn and bankruptcy buttons start hidden and are stored on the menu; the
		// pause and camera buttons stay visible and go only by name.
		menu.rollButton = Hidden (Make.Button ("RollButton", t, "ROLL"));
		menu.rollButton.AddComponent<SizeChangeAnimationScript> ();
		menu.endTurnButton = Hidden (Make.Button ("EndTurnButton", t, "END TURN"));
		menu.bankruptButton = Hidden (Make.Button ("BankruptButton", t, "DECLARE BANKRUPTCY"));
		Make.Button ("PauseButton", t, "PAUSE");
		Make.Button ("SwitchCameraButton", t, "CAMERA").AddComponent<ClickSound> ().sound = Make.Clip ("SwitchCamera");
		GameMenuController.Panels panels = new GameMenuController.Panels ();
		panels.mainButtonsPanel = Group ("MainButtonsPanel", t).gameObject;
		panels.mortgagePanel = Group ("MortgagePanel", t).gameObject;
		panels.buildPanel = Group ("BuildPanel", t).gameObject;
		Transform main = panels.mainButtonsPanel.transform;
		// Indices 0 to 3 are the four TRADE buttons, 4 is BUILD and 5 is MORTGAGE, all in the main
		// buttons panel.
		menu.playerActionButtons = new GameObject[6];
		for (int i = 0; i < 4; i++)
			menu.playerActionButtons [i] = Make.Button ("TradeButton" + i, main, "TRADE");
		menu.playerActionButtons [4] = Make.Button ("BuildButton", main, "BUILD");
		menu.playerActionButtons [5] = Make.Button ("MortgageButton", main, "MORTGAGE");
		// The two FINISH buttons are not stored; each sits in its own panel under a distinct name.
		Make.Button ("BuildFinishButton", panels.buildPanel.transform, "FINISH");
		Make.Button ("MortgageFinishButton", panels.mortgagePanel.transform, "FINISH");
		menu.positionPanels = panels;
		Group ("RightSide", t).gameObject.AddComponent<GameUIAnchor> ().right = true;
		pawns.infoPanels = new InfoPanelScript[4];
		// Panels stack 8 units apart below ui: panel 0 at (1140, 40, 0), panel 3 at (1140, 16, 0).
		for (int i = 0; i < 4; i++)
			pawns.infoPanels [i] = InfoPanel ("InfoPanel" + i, t, new Vector3 (0, -8 * i, 0));
		return go;
	}

	static InfoPanelScript InfoPanel (string name, Transform parent, Vector3 offset) {
		GameObject go = Make.Obj (name, parent, parent.position + offset);
		Transform t = go.transform;
		InfoPanelScript panel = go.AddComponent<InfoPanelScript> ();
		panel.playerName = Make.Text (name + "_Name", t, string.Empty);
		panel.pawn = Image (name + "_Pawn", t);
		panel.cashValue = Make.Text (name + "_Cash", t, string.Empty);
		panel.netWorthValue = Make.Text (name + "_NetWorth", t, string.Empty);
		panel.miniInfo = Make.Text (name + "_MiniInfo", t, string.Empty).gameObject.AddComponent<MiniInfoScript> ();
		panel.bankruptMarker = Hidden (Make.Text (name + "_Bankrupt", t, "BANKRUPT").gameObject);
		panel.turnMarker = Hidden (Make.Text (name + "_Turn", t, "TURN").gameObject);
		// Sized 40 so InfoPanelScript.addLandCard can index by land id; only the 28 ownable ids
		// get a card, the rest stay null, and card 39 sits 9.75 units right of the panel.
		panel.landCards = new CardIconScript[40];
		for (int id = 0; id < 40; id++) {
			if (!Ownable (id))
				continue;
			GameObject card = Make.Obj (name + "_Card" + id, t, t.position + new Vector3 (id * 0.25f, -2, 0));
			card.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			card.AddComponent<MeshRenderer> ().enabled = false;
			panel.landCards [id] = card.AddComponent<CardIconScript> ();
		}
		// InfoPanelScript.activate turns the panel back on for a player id.
		go.SetActive (false);
		return panel;
	}

	static SliderScript Slider (string name, Transform parent, string label, float y, int min, int max, int value, string[] valueNames) {
		// Sliders use an absolute x of 1100 and the given y, not the parent's position.
		Vector3 at = new Vector3 (1100, y, 0);
		GameObject go = Make.Obj (name, parent, at);
		SliderScript slider = go.AddComponent<SliderScript> ();
		GameObject bar = Make.Obj (name + "_Bar", go.transform, at);
		bar.transform.localScale = new Vector3 (6, 2, 1);
		bar.AddComponent<MeshRenderer> ();
		// The bar's collider is the slider's only touch target; the knob, 0.5 nearer the UI camera
		// in z, has none.
		bar.AddComponent<BoxCollider> ();
		slider.sliderBackground = bar.transform;
		GameObject knob = Make.Obj (name + "_Knob", go.transform, at + new Vector3 (0, 0, -0.5f));
		knob.AddComponent<MeshRenderer> ();
		slider.sliderKnob = knob.transform;
		Make.Text (name + "_Label", go.transform, label);
		slider.valueText = Make.Text (name + "_Value", go.transform, value.ToString ());
		slider.range = new Vector2 (min, max);
		slider.defaultValue = value;
		slider.sliderLenght = 1;
		slider.valueNames = valueNames;
		return slider;
	}

	static GameObject StartMenu (Transform root) {
		GameObject go = Popup ("StartMenu", root);
		Transform t = go.transform;
		Make.Text ("StartMenu_Title", t, "NEW GAME");
		SliderScript players = Slider ("PlayersSlider", t, "PLAYERS", -10, 2, 4, 2, new string[0]);
		// Difficulty runs 0 to 2 with default 1 and a name for each of its three values; players
		// runs 2 to 4 with default 2 and no names.
		SliderScript hardness = Slider ("DifficultySlider", t, "DIFFICULTY", -14, 0, 2, 1, new string[] { "EASY", "NORMAL", "HARD" });
		// The check box continues the column 4 units below the difficulty slider (players at -10,
		// difficulty at -14); its mark, like a slider knob, sits 0.5 nearer the camera.
		Vector3 at = new Vector3 (1100, -18, 0);
		GameObject checkBoxObject = Make.Obj ("RentInJailCheckBox", t, at);
		CheckBoxScript rentInJail = checkBoxObject.AddComponent<CheckBoxScript> ();
		GameObject box = Make.Obj ("RentInJailCheckBox_Box", checkBoxObject.transform, at);
		box.transform.localScale = new Vector3 (2, 2, 1);
		box.AddComponent<MeshRenderer> ();
		box.AddComponent<BoxCollider> ();
		rentInJail.checkBoxBackground = box.transform;
		rentInJail.checkBoxMark = Make.Obj ("RentInJailCheckBox_Mark", checkBoxObject.transform, at + new Vector3 (0, 0, -0.5f));
		rentInJail.checkBoxMark.AddComponent<MeshRenderer> ();
		Make.Text ("RentInJailCheckBox_Label", checkBoxObject.transform, "RENT IN JAIL");
		rentInJail.valueText = Make.Text ("RentInJailCheckBox_Value", checkBoxObject.transform, "ON");
		rentInJail.trueValue = "ON";
		rentInJail.falseValue = "OFF";
		rentInJail.defaultValue = true;
		Make.Button ("StartMenu_StartButton", t, "START");
		// Added after the controls, so it stores a changed value in the frame of the change.
		StartMenuScript menu = go.AddComponent<StartMenuScript> ();
		menu.numberOfPlayers = players;
		menu.hardness = hardness;
		menu.rentInJail = rentInJail;
		return go;
	}

	static GameObject QueueMenu (Transform root) {
		GameObject go = Popup ("QueueMenu", root);
		Transform t = go.transform;
		QueueMenuScript menu = go.AddComponent<QueueMenuScript> ();
		Make.Text ("QueueMenu_Title", t, "ORDER OF PLAY");
		// Four rows, each with a fixed place number 1 to 4, a name and a pawn image.
		menu.numbers = new TextMesh[4];
		menu.names = new TextMesh[4];
		menu.pawns = new MeshRenderer[4];
		for (int i = 0; i < 4; i++) {
			menu.numbers [i] = Make.Text ("QueueMenu_Number" + i, t, (i + 1).ToString ());
			menu.names [i] = Make.Text ("QueueMenu_Name" + i, t, string.Empty);
			menu.pawns [i] = Image ("QueueMenu_Pawn" + i, t);
		}
		menu.okButton = Make.Button ("QueueMenu_OKButton", t, "OK");
		return go;
	}

	static GameObject PauseMenu (Transform root) {
		GameObject go = Popup ("PauseMenu", root);
		go.AddComponent<PauseMenuScript> ();
		Make.Text ("PauseMenu_Title", go.transform, "PAUSED");
		Make.Button ("PauseMenu_ResumeButton", go.transform, "RESUME");
		Make.Button ("PauseMenu_NewGameButton", go.transform, "NEW GAME");
		Make.Button ("PauseMenu_QuitButton", go.transform, "QUIT");
		return go;
	}

	static PriceDetailsScript Details (string name, Transform parent, bool withHouses) {
		Transform t = Group (name, parent);
		PriceDetailsScript details = t.gameObject.AddComponent<PriceDetailsScript> ();
		details.price = Make.Text (name + "_Price", t, "-");
		details.mortgageValue = Make.Text (name + "_Mortgage", t, "-");
		details.normalRent = Make.Text (name + "_Rent", t, "-");
		// Transport and company details get an empty houseRents array rather than null, and their
		// house price, group rent and hotel rent texts are never made.
		details.houseRents = new TextMesh[withHouses ? 4 : 0];
		if (withHouses) {
			details.housePrice = Make.Text (name + "_HousePrice", t, "-");
			details.monopolyRent = Make.Text (name + "_GroupRent", t, "-");
			for (int i = 0; i < 4; i++)
				details.houseRents [i] = Make.Text (name + "_House" + (i + 1) + "Rent", t, "-");
			details.hotelRent = Make.Text (name + "_HotelRent", t, "-");
		}
		return details;
	}

	/// <summary>
	/// The land, transport and company price details of a popup.
	/// </summary>
	static PriceDetailsScript[] Details3 (string prefix, Transform parent) {
		// BuyMenu and LandInfoMenu unpack these in this order, as indices 0, 1 and 2.
		return new PriceDetailsScript[] {
			Details (prefix + "_Land", parent, true),
			Details (prefix + "_Transport", parent, false),
			Details (prefix + "_Company", parent, false)
		};
	}

	static GameObject BuyMenu (Transform root) {
		GameObject go = Popup ("BuyMenu", root);
		Transform t = go.transform;
		BuyMenuScript menu = go.AddComponent<BuyMenuScript> ();
		menu.popupImageMeshRenderer = Image ("BuyMenu_Image", t);
		menu.title = Make.Text ("BuyMenu_Title", t, string.Empty);
		PriceDetailsScript[] details = Details3 ("BuyMenu", t);
		menu.landPriceDetails = details [0];
		menu.transportPriceDetails = details [1];
		menu.companyPriceDetails = details [2];
		Make.Button ("BuyMenu_BuyButton", t, "BUY");
		Make.Button ("BuyMenu_AuctionButton", t, "AUCTION");
		Make.Button ("BuyMenu_DontBuyButton", t, "DON'T BUY");
		return go;
	}

	/// <summary>
	/// A money keypad: its field and the MoneyInput_ buttons its script matches.
	/// </summary>
	static MoneyInputScript Keypad (string name, Transform parent) {
		// Each keypad makes 12 buttons in consecutive slots, named MoneyInput_0Button to
		// MoneyInput_9Button plus dot and delete, so the auction and trade keypads share these
		// names.
		Transform t = Group (name, parent);
		MoneyInputScript input = t.gameObject.AddComponent<MoneyInputScript> ();
		input.inputField = Make.Text (name + "_Value", t, "0");
		for (int i = 0; i < 10; i++)
			Make.Button ("MoneyInput_" + i + "Button", t, i.ToString ());
		Make.Button ("MoneyInput_DotButton", t, ".");
		Make.Button ("MoneyInput_DeleteButton", t, "DEL");
		return input;
	}

	static GameObject AuctionMenu (Transform root) {
		GameObject go = Popup ("AuctionMenu", root);
		Transform t = go.transform;
		AuctionMenuScript menu = go.AddComponent<AuctionMenuScript> ();
		// Page 1 holds the bid entry with its keypad and its submit and decline buttons, page 2
		// the current bid, bidder and winner; each page has its own title and image, at index 0
		// and 1.
		Transform page1 = Group ("AuctionMenu_Page1", t);
		Transform page2 = Group ("AuctionMenu_Page2", t);
		menu.page1 = page1.gameObject;
		menu.page2 = page2.gameObject;
		menu.landNames = new TextMesh[] { Make.Text ("AuctionMenu_Page1_Title", page1, string.Empty), Make.Text ("AuctionMenu_Page2_Title", page2, string.Empty) };
		menu.popupImages = new MeshRenderer[] { Image ("AuctionMenu_Page1_Image", page1), Image ("AuctionMenu_Page2_Image", page2) };
		Make.Text ("AuctionMenu_YourBidLabel", page1, "YOUR BID");
		menu.moneyInput = Keypad ("AuctionMenu_Keypad", page1);
		Make.Button ("AuctionMenu_SubmitButton", page1, "SUBMIT");
		Make.Button ("AuctionMenu_DeclineButton", page1, "DECLINE");
		menu.currentBidColorTexts = new TextMesh[] { Make.Text ("AuctionMenu_BidColor", page2, string.Empty) };
		Make.Text ("AuctionMenu_CurrentBidLabel", page2, "CURRENT BID");
		menu.currentBidPlayerName = Make.Text ("AuctionMenu_BidderName", page2, string.Empty);
		menu.currentBidPrice = Make.Text ("AuctionMenu_BidPrice", page2, string.Empty);
		Make.Text ("AuctionMenu_WinnerLabel", page2, "WINNER");
		menu.winnerName = Make.Text ("AuctionMenu_WinnerName", page2, "-");
		menu.finishButton = Make.Button ("AuctionMenu_FinishButton", page2, "FINISH");
		// The price details sit on the popup itself, outside both pages, and include the house
		// rows.
		menu.priceDetails = Details ("AuctionMenu_Details", t, true);
		return go;
	}

	static GameObject TradeMenu (Transform root) {
		GameObject go = Popup ("TradeMenu", root);
		Transform t = go.transform;
		TradeMenuScript menu = go.AddComponent<TradeMenuScript> ();
		menu.title = Make.Text ("TradeMenu_Title", t, string.Empty);
		menu.opponentNames = new TextMesh[] { Make.Text ("TradeMenu_OpponentName", t, string.Empty) };
		Make.Text ("TradeMenu_GiveLabel", t, "YOU GIVE");
		Make.Text ("TradeMenu_GetLabel", t, "YOU GET");
		menu.giveCash = Make.Text ("TradeMenu_GiveCash", t, string.Empty);
		menu.getCash = Make.Text ("TradeMenu_GetCash", t, string.Empty);
		menu.giveValue = Make.Text ("TradeMenu_GiveValue", t, string.Empty);
		menu.getValue = Make.Text ("TradeMenu_GetValue", t, string.Empty);
		menu.leftPanel = Group ("TradeMenu_LeftPanel", t);
		menu.rightPanel = Group ("TradeMenu_RightPanel", t);
		// One left and one right button for each of the 28 ownable ids, named by id, e.g.
		// TradeMenu_L_5 and TradeMenu_R_5, with no label.
		for (int id = 0; id < 40; id++) {
			if (!Ownable (id))
				continue;
			Make.Button ("TradeMenu_L_" + id, menu.leftPanel);
			Make.Button ("TradeMenu_R_" + id, menu.rightPanel);
		}
		menu.cardCheckRightPrefab = Template ("TradeMenu_CheckRight", t);
		menu.cardCheckLeftPrefab = Template ("TradeMenu_CheckLeft", t);
		menu.mortgagedPrefab = Template ("TradeMenu_Mortgaged", t);
		menu.housedPrefab = Template ("TradeMenu_Housed", t);
		menu.moneyInput = Keypad ("TradeMenu_Keypad", t);
		// The OK button is a child of the keypad, so hiding the keypad hides it too; the negative
		// result popup is built the same way and hidden.
		Make.Button ("TradeMenu_MoneyInputOKButton", menu.moneyInput.transform, "OK");
		Hidden (menu.moneyInput.gameObject);
		menu.negativeResultPopup = Group ("TradeMenu_NegativeResult", t).gameObject;
		Make.Text ("TradeMenu_NegativeResultText", menu.negativeResultPopup.transform, "OFFER DECLINED");
		Make.Button ("TradeMenu_NegativeReultOKButton", menu.negativeResultPopup.transform, "OK");
		Hidden (menu.negativeResultPopup);
		menu.cancelButton = Make.Button ("TradeMenu_CancelButton", t, "CANCEL");
		menu.declineButton = Make.Button ("TradeMenu_DeclineButton", t, "DECLINE");
		Make.Button ("TradeMenu_SubmitButton", t, "SUBMIT");
		Make.Button ("TradeMenu_ChangeGiveButton", t, "CHANGE");
		Make.Button ("TradeMenu_ChangeGetButton", t, "CHANGE");
		return go;
	}

	static GameObject TradeInfoMenu (Transform root) {
		GameObject go = Popup ("TradeInfoMenu", root);
		TradeInfoMenu menu = go.AddComponent<TradeInfoMenu> ();
		menu.leftPanel = Group ("TradeInfoMenu_LeftPanel", go.transform);
		menu.rightPanel = Group ("TradeInfoMenu_RightPanel", go.transform);
		menu.aTitle = Make.Text ("TradeInfoMenu_ATitle", menu.leftPanel, string.Empty);
		menu.aCash = Make.Text ("TradeInfoMenu_AGives", menu.leftPanel, string.Empty);
		menu.bTitle = Make.Text ("TradeInfoMenu_BTitle", menu.rightPanel, string.Empty);
		menu.bCash = Make.Text ("TradeInfoMenu_BGives", menu.rightPanel, string.Empty);
		Make.Button ("TradeInfoMenu_OKButton", go.transform, "OK");
		return go;
	}

	static GameObject LandInfoMenu (Transform root) {
		GameObject go = Popup ("LandInfoMenu", root);
		Transform t = go.transform;
		LandInfoMenu menu = go.AddComponent<LandInfoMenu> ();
		menu.ownerLabel = Make.Text ("LandInfoMenu_OwnerLabel", t, string.Empty);
		menu.ownerName = Make.Text ("LandInfoMenu_OwnerName", t, string.Empty);
		menu.popupImageMeshRenderer = Image ("LandInfoMenu_Image", t);
		menu.title = Make.Text ("LandInfoMenu_Title", t, string.Empty);
		PriceDetailsScript[] details = Details3 ("LandInfoMenu", t);
		menu.landPriceDetails = details [0];
		menu.transportPriceDetails = details [1];
		menu.companyPriceDetails = details [2];
		menu.mortgagedLayer = Make.Text ("LandInfoMenu_Mortgaged", t, "MORTGAGED").gameObject;
		menu.tradeButton = Make.Button ("LandInfoMenu_TradeButton", t, "TRADE");
		menu.mortgageButton = Make.Button ("LandInfoMenu_MortgageButton", t, "MORTGAGE");
		menu.buildButton = Make.Button ("LandInfoMenu_BuildButton", t, "BUILD");
		Make.Button ("LandInfoMenu_CloseButton", t, "CLOSE");
		return go;
	}

	static GameObject MortgageMenu (Transform root) {
		GameObject go = Popup ("MortgageMenu", root);
		Transform t = go.transform;
		MortgageMenuScript menu = go.AddComponent<MortgageMenuScript> ();
		menu.popupImageMeshRenderer = Image ("MortgageMenu_Image", t);
		menu.title = Make.Text ("MortgageMenu_Title", t, string.Empty);
		menu.mortgagePrice = Make.Text ("MortgageMenu_Price", t, string.Empty);
		menu.mortgageButton = Make.Button ("MortgageMenu_MortgageButton", t, "MORTGAGE");
		menu.unmortageButton = Make.Button ("MortgageMenu_UnmortgageButton", t, "UNMORTGAGE");
		Make.Button ("MortgageMenu_CloseButton", t, "CLOSE");
		return go;
	}

	static GameObject BuildMenu (Transform root) {
		GameObject go = Popup ("BuildMenu", root);
		Transform t = go.transform;
		BuildMenuScript menu = go.AddComponent<BuildMenuScript> ();
		menu.popupImageMeshRenderer = Image ("BuildMenu_Image", t);
		menu.title = Make.Text ("BuildMenu_Title", t, string.Empty);
		menu.priceDetails = Details ("BuildMenu_Details", t, true);
		menu.houses = new GameObject[4];
		for (int i = 0; i < 4; i++)
			menu.houses [i] = Make.Text ("BuildMenu_House" + (i + 1), t, "HOUSE").gameObject;
		menu.hotel = Make.Text ("BuildMenu_Hotel", t, "HOTEL").gameObject;
		menu.totalLabel = Make.Text ("BuildMenu_TotalLabel", t, string.Empty);
		menu.totalValue = Make.Text ("BuildMenu_Total", t, string.Empty);
		menu.buyHouseButton = Make.Button ("BuildMenu_BuyHouseButton", t, "BUY HOUSE");
		menu.buyHotelButton = Make.Button ("BuildMenu_BuyHotelButton", t, "BUY HOTEL");
		menu.sellButton = Make.Button ("BuildMenu_SellButton", t, "SELL");
		// Made without a label, then given a separate PAY text child that the menu holds as
		// closeButtonText.
		menu.closeButton = Make.Button ("BuildMenu_CloseButton", t);
		menu.closeButtonText = Make.Text ("BuildMenu_CloseButtonText", menu.closeButton.transform, "PAY");
		Make.Button ("BuildMenu_CancelButton", t, "CANCEL");
		return go;
	}

	static GameObject InfoMenu (Transform root) {
		GameObject go = Popup ("InfoMenu", root);
		Transform t = go.transform;
		InfoMenuScript menu = go.AddComponent<InfoMenuScript> ();
		menu.popupImage = Image ("InfoMenu_Image", t);
		menu.playerName = Make.Text ("InfoMenu_PlayerName", t, string.Empty);
		menu.title = Make.Text ("InfoMenu_Title", t, string.Empty);
		menu.message = Make.Text ("InfoMenu_Message", t, string.Empty);
		menu.message2 = Make.Text ("InfoMenu_Message2", t, string.Empty);
		Make.Button ("ChanceMenu_OKButton", t, "OK");
		return go;
	}

	static GameObject JailMenu (Transform root) {
		GameObject go = Popup ("JailMenu", root);
		Transform t = go.transform;
		JailMenu menu = go.AddComponent<JailMenu> ();
		Make.Text ("JailMenu_Title", t, "IN JAIL");
		// The pay and use-card buttons are stored; the roll button goes only by name.
		menu.payButton = Make.Button ("JailMenu_PayButton", t, "PAY");
		menu.useCardButton = Make.Button ("JailMenu_UseCardButton", t, "USE CARD");
		Make.Button ("JailMenu_RollButton", t, "ROLL");
		return go;
	}

	static GameObject BankruptMenu (Transform root) {
		GameObject go = Popup ("BankruptMenu", root);
		Transform t = go.transform;
		BankruptMenuScript menu = go.AddComponent<BankruptMenuScript> ();
		Make.Text ("BankruptMenu_Title", t, "BANKRUPT");
		menu.playerName = Make.Text ("BankruptMenu_PlayerName", t, string.Empty);
		menu.pawn = Image ("BankruptMenu_Pawn", t);
		Make.Button ("BankruptMenu_OKButton", t, "OK");
		return go;
	}

	static GameObject WinLooseMenu (Transform root) {
		GameObject go = Popup ("WinLooseMenu", root);
		Transform t = go.transform;
		WinLooseMenuScript menu = go.AddComponent<WinLooseMenuScript> ();
		menu.title = Make.Text ("WinLooseMenu_Title", t, string.Empty);
		menu.numbers = new TextMesh[4];
		menu.pawns = new MeshRenderer[4];
		menu.netWorths = new TextMesh[4];
		// Four result rows, each numbered 1 to 4, with a pawn image and a net worth text.
		for (int i = 0; i < 4; i++) {
			menu.numbers [i] = Make.Text ("WinLooseMenu_Number" + i, t, (i + 1).ToString ());
			menu.pawns [i] = Image ("WinLooseMenu_Pawn" + i, t);
			menu.netWorths [i] = Make.Text ("WinLooseMenu_NetWorth" + i, t, string.Empty);
		}
		Make.Button ("WinLooseMenu_NewGameButton", t, "NEW GAME");
		return go;
	}
}
