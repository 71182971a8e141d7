/*
 * Drives the BoardGame, TurnBased and SelectRoll dice scenes through Play, which launches a scene
 * with a seed and passes command lines such as call, wait, click and mouse to the program. The
 * tests then check object states and texts. Rolled and Total read Dice components from
 * Host.Objects, so every die assertion sees only dice that are active in the hierarchy. Each test
 * begins with Launch, which puts the game's static fields back to their first-launch values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KitTests {
	/// <summary>
	/// Collects the Dice component of each object the host knows that is active in the hierarchy;
	/// inactive dice are left out.
	/// </summary>
	static List<Dice> Rolled () {
		List<Dice> dice = new List<Dice> ();
		foreach (GameObject go in Host.Objects)
			if (go.activeInHierarchy && go.GetComponent<Dice> () != null)
				dice.Add (go.GetComponent<Dice> ());
		return dice;
	}

	/// <summary>
	/// Sums roll over Rolled, so it covers every active die, not just the ones from the latest
	/// throw.
	/// </summary>
	static int Total () {
		int total = 0;
		foreach (Dice die in Rolled ())
			total += die.roll;
		return total;
	}

	[Fact]
	public void BoardGameRollWalksTheTokenTheTotal () {
		Play.Launch ("BoardGame", 12);
		Play.Run ("call BGController Roll", "wait 10");
		int total = 0;
		// Die faces are read from the program's texts: a line starting with "die " ends with its
		// value after the last space, so "die ... 4" adds 4.
		foreach (string text in Program.Texts ())
			if (text.StartsWith ("die "))
				total += int.Parse (text.Substring (text.LastIndexOf (' ') + 1));
		Assert.Equal (2, Rolled ().Count);
		Assert.InRange (total, 2, 12);
		Assert.Equal (total, Play.Get<BGPlayer> ("Token").curPos);
		Vector3 position = Play.Obj ("Token").transform.position;
		// The expected position follows the board's first two sides. Squares up to 10 lie along z
		// and later squares along x, so a total of 12 gives z 10 and x 2.
		Assert.Equal (Mathf.Max (total - 10, 0), position.x, 2);
		Assert.Equal (Mathf.Min (total, 10), position.z, 2);
		Assert.Equal (0.5f, position.y, 2);
	}

	[Fact]
	public void BoardGamePassingSquare40WrapsToSquare1 () {
		Play.Launch ("BoardGame");
		BGPlayer token = Play.Get<BGPlayer> ("Token");
		// Starting on square 40, a move of 2 passes the end of the board and must wrap to square
		// 2, which lies at z 2 and x 0.
		token.curPos = 40;
		token.StartCoroutine (token.Move (2));
		Play.Run ("wait 4");
		Assert.Equal (2, token.curPos);
		Assert.Equal (2f, token.transform.position.z, 2);
		Assert.Equal (0f, token.transform.position.x, 2);
	}

	[Fact]
	public void TurnBasedAttackDefendDamageThenTurnPasses () {
		Play.Launch ("TurnBased", 5);
		Assert.Equal ("Blue Player Attack", Play.Text ("ActionText"));
		Play.Run ("call TBController Roll", "wait 2");
		int attack = Total ();
		Assert.Equal (attack.ToString (), Play.Text ("Player1Roll"));
		Play.Run ("wait 2");
		Assert.Equal ("Red Player Defend", Play.Text ("ActionText"));
		Play.Run ("call TBController Roll", "wait 2");
		int defence = Total ();
		Assert.Equal (defence.ToString (), Play.Text ("Player2Roll"));
		Play.Run ("wait 2");
		// Damage is attack minus defence and comes off 20 hit points, while a tie counts as
		// defended; for example, 9 against 4 shows "5 Damage" and 15 left.
		if (attack > defence) {
			Assert.Equal ((attack - defence) + " Damage", Play.Text ("ActionText"));
			Assert.Equal ((20 - attack + defence).ToString (), Play.Text ("Player2HitPoints"));
		} else {
			Assert.Equal ("Defended", Play.Text ("ActionText"));
		}
		Play.Run ("wait 3");
		// After the exchange the turn passes to player 2, who now attacks.
		Assert.Equal (2, Play.Get<TBController> ("TBController").curPlayer);
		Assert.Equal ("Red Player Attack", Play.Text ("ActionText"));
	}

	[Fact]
	public void SelectRollThrowsTheChosenDiceInTheirColour () {
		Play.Launch ("SelectRoll", 2);
		// Two up arrows on ShowDice5 and one on ShowDice1 choose three dice. ColorSelect 3 on
		// ShowDice5 gives its two dice the material DiceColor3, which is checked after the roll.
		Play.Run ("call ShowDice5 Arrow Up", "call ShowDice5 Arrow Up", "call ShowDice1 Arrow Up", "call ShowDice5 ColorSelect 3");
		Assert.Equal (": 2", Play.Text ("ShowDice5Counter"));
		Assert.Equal ("3", Play.Text ("TotalText"));
		Play.Run ("call SCController Roll", "wait 3");
		Assert.False (Play.Active ("SelectionMenu"));
		Assert.True (Play.Active ("RollButtons"));
		List<Dice> dice = Rolled ();
		Assert.Equal (3, dice.Count);
		Assert.Equal (2, dice.FindAll (d => d.GetComponent<Renderer> ().material.name == "DiceColor3").Count);
		Assert.All (dice, d => Assert.InRange (d.roll, 1, 20));
		Play.Run ("call SCController Reroll", "wait 3");
		Assert.Equal (3, Rolled ().Count);
		Play.Run ("call SCController Reselect");
		Assert.True (Play.Active ("SelectionMenu"));
		Assert.Equal ("0", Play.Text ("TotalText"));
	}

	[Fact]
	public void SelectRollCountsStopAtTenATypeAndTenInAll () {
		Play.Launch ("SelectRoll");
		// Twelve up presses stop at ten for one type. With ten chosen in all, the first ShowDice2
		// press is refused, and the second counts only after one ShowDice0 down, leaving 1 and a
		// total of 10.
		for (int i = 0; i < 12; i++)
			Play.Run ("call ShowDice0 Arrow Up");
		Assert.Equal (": 10", Play.Text ("ShowDice0Counter"));
		Play.Run ("call ShowDice2 Arrow Up", "call ShowDice0 Arrow Down", "call ShowDice2 Arrow Up");
		Assert.Equal (": 1", Play.Text ("ShowDice2Counter"));
		Assert.Equal ("10", Play.Text ("TotalText"));
	}

	[Fact]
	public void ClickingTheBoardOrbitsTheCameraAndASecondClickPutsItBack () {
		Play.Launch ("BoardGame");
		Transform camera = Play.Obj ("Main Camera").transform;
		Vector3 start = camera.position;
		// Clicking the board makes the camera orbit it at distance 10 while mouse moves turn it. A
		// second click returns the camera to its start and clears the orbit target.
		Play.Run ("click Board", "mouse 2 0", "mouse 2 0");
		Assert.Equal (10f, Vector3.Distance (camera.position, Play.Obj ("Board").transform.position), 2);
		Play.Run ("click Board");
		Assert.Equal (start, camera.position);
		Assert.Null (Play.Get<MouseOrbit> ("Main Camera").target);
	}

	[Fact]
	public void ADieLandingPlaysItsSoundByTheSpeedOfItsFall () {
		Play.Launch ("BoardGame", 4);
		Play.Run ("call BGController Roll");
		Dice die = Rolled () [0];
		AudioSource played = die.GetComponent<AudioSource> ();
		float speed = 0;
		// Polls up to 300 short waits until the die's AudioSource has played, keeping the last
		// fall speed: one frame of gravity (9.81 over the target frame rate) minus the vertical
		// velocity. The expected volume is that speed over 5, capped at the SoundFX default
		// volume.
		for (int i = 0; i < 300 && played.playCount == 0; i++) {
			speed = 9.81f / Application.targetFrameRate - die.GetComponent<Rigidbody> ().velocity.y;
			Play.Run ("wait 0.01");
		}
		Assert.Equal ("DiceHit", played.clip.name);
		Assert.Equal (Mathf.Min (speed / 5, die.GetComponent<SoundFX> ().defaultVolume), played.volume, 3);
	}

	[Fact]
	public void ChangeSceneLoadsEachKitScene () {
		Play.Launch ("BoardGame");
		// ChangeScene takes a scene index: 2 loads TurnBased, 3 loads SelectRoll and 1 loads
		// BoardGame, and each is identified by its controller object being present.
		Play.Run ("call BGController ChangeScene 2", "call TBController Roll", "wait 3");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotEqual ("", Play.Text ("Player1Roll"));
		Assert.NotNull (Play.Obj ("TBController"));
		Assert.Null (Play.Obj ("BGController"));
		Play.Run ("call TBController ChangeScene 3");
		Assert.NotNull (Play.Obj ("SCController"));
		Play.Run ("call SCController ChangeScene 1");
		Assert.NotNull (Play.Obj ("BGController"));
	}
}
