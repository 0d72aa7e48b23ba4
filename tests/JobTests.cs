/*
 * Drives the example end to end through Program.Do and checks what it prints and what
 * Engine.objects holds afterwards. Capture redirects the console around one call; Start resets
 * Input and rebuilds the menu, Run feeds commands, and Game and PlayThrough build longer sessions
 * on these. The engine's lists, Input and the console are static and shared, so each test begins
 * by reloading the menu, and the assembly attribute below turns parallel runs off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the example, driven by its own commands; what shows is read from what it prints.
public class JobTests {

	static string Capture (Action action) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static string Run (params string[] commands) {
		return Capture(() => Array.ForEach(commands, Program.Do));
	}

	static string Start (params string[] commands) {
		// Input outlives a level load, so a steer or held button from an earlier test would
		// otherwise carry into this one.
		Input.axes.Clear();
		Input.mouse = false;
		return Capture(Program.Start) + Run(commands);
	}

	static string Game () {
		// The splash lasts two seconds, so the Play button is only clickable after 'wait 2'.
		return Start("wait 2", "click PlayButton");
	}

	// From the game's start through its phases to the end screen: each encounter is steered into.
	static string PlayThrough () {
		string output = Game();
		// Each round waits 1.1 s for the next encounter, hits the mask collider and, 0.1 s later,
		// the impression collider; twelve rounds bound the loop if the end screen never comes.
		for (int i = 0; i < 12 && !output.Contains("level gameover"); i++) {
			output += Run("wait 1.1", "hit", "wait 0.1", "hit");
		}
		return output;
	}

	static string[] Shown (string look) {
		// Keeps the first word of each line Draw logs for a rendered object: 'Splash Splash at
		// (0.00, 0.00, 0.00)' gives 'Splash'.
		return look.Split('\n').Where(l => l.Contains(" at (")).Select(l => l.Split(' ')[0]).ToArray();
	}

	static GameObject Find (string name) {
		return Engine.objects.Find(o => o.name == name);
	}

	static List<GameObject> All (string name) {
		return Engine.objects.FindAll(o => o.name == name);
	}

	static GameObject NearestToPlayer (List<GameObject> objects) {
		return objects.OrderBy(o => Vector3.Distance(o.transform.position, Find("Player").transform.position)).First();
	}

	[Fact]
	public void SplashShowsForTwoSecondsAndAClickThenDoesNothing () {
		Start();
		Assert.Equal(new[] { "Splash" }, Shown(Run("look")));
		// A click during the splash loads nothing.
		Assert.DoesNotContain("level game", Run("click PlayButton", "wait 1.9"));
		Assert.Equal(new[] { "Splash" }, Shown(Run("look")));
		// Two seconds in all, the splash gives way to the three menu buttons.
		Assert.Equal(new[] { "CreditsButton", "PlayButton", "ExitButton" }, Shown(Run("wait 0.1", "look")));
	}

	[Fact]
	public void CreditsShowWithTheirBackButtonThenTheMenuAgain () {
		Start("wait 2");
		Assert.Equal(new[] { "Credits", "CreditsBackButton" }, Shown(Run("click CreditsButton", "look")));
		Assert.Equal(new[] { "CreditsButton", "PlayButton", "ExitButton" }, Shown(Run("click CreditsBackButton", "look")));
	}

	[Fact]
	public void PlayLoadsTheGame () {
		Assert.Contains("level game", Game());
		Assert.NotNull(Find("GameManager"));
	}

	[Fact]
	public void ExitEndsTheExample () {
		// quit is static and may still be true from an earlier run, which would stop Main before
		// it read a line.
		Engine.quit = false;
		Console.SetIn(new StringReader("wait 2\nclick ExitButton\nlook\n"));
		string output = Capture(Program.Main);
		Assert.True(Engine.quit);
		// The loop stops reading once quit is set, so the 'look' after the exit never runs.
		Assert.EndsWith("ExitButton\n", output);
	}

	[Fact]
	public void PhaseOneGoesOnWhileMoreThanFiveMasksThenOnePhaseTwoEncounterThenTheEndScreen () {
		// Splitting at 'PHASE ' leaves the text before phase one at index 0, so each phase number
		// is the first character of the later items.
		string[] phases = PlayThrough().Split("PHASE ");
		Assert.Equal(new[] { "1", "2", "3" }, phases.Skip(1).Select(p => p.Substring(0, 1)));
		// Ten masks start in the pool; a choice of n masks lowers it by n - 1, for example 10 with
		// 3 shown leaves 8. Phase one must end at 4 or 5: from 6, a choice of 3 gives 4 and a
		// choice of 2 gives 5.
		int pool = 10;
		MatchCollection masks = Regex.Matches(phases[1], @"we have (\d) masks");
		Assert.Equal("2", masks[0].Groups[1].Value);
		foreach (Match m in masks) {
			Assert.True(pool > 5);
			Assert.InRange(int.Parse(m.Groups[1].Value), 2, 3);
			pool -= int.Parse(m.Groups[1].Value) - 1;
		}
		Assert.InRange(pool, 4, 5);
		// Every mask choice ('select m') must be followed by an impression choice ('select i').
		string order = string.Concat(Regex.Matches(phases[1], "select (m|i)").Select(m => m.Groups[1].Value));
		Assert.Equal(string.Concat(Enumerable.Repeat("mi", masks.Count)), order);
		// Phase two holds exactly one encounter.
		Assert.Equal("mi", string.Concat(Regex.Matches(phases[2], "select (m|i)").Select(m => m.Groups[1].Value)));
		Assert.Contains("level gameover", phases[3]);
	}

	[Fact]
	public void TheMaskNearestThePlayerIsChosenAndTheOthersGo () {
		Game();
		string look = Run("wait 2", "look");
		List<GameObject> masks = All("Mask(Clone)");
		Assert.Equal(2, masks.Count);
		Assert.NotEqual(masks[0].transform.position.z, masks[1].transform.position.z);
		foreach (GameObject mask in masks) {
			Assert.Matches(@"^Mask\d+_[A-Za-z]+$", mask.renderer.material.name);
			Assert.Contains("Mask(Clone) " + mask.renderer.material.name + " at", look);
		}
		Assert.Single(All("MaskCollider(Clone)"));
		// Steering toward negative z for a second makes one mask clearly nearest before the hit.
		Run("steer -1", "wait 1", "steer 0");
		GameObject chosen = NearestToPlayer(masks);
		Run("hit");
		// The chosen mask now hangs from the player and has lost its collider.
		Assert.Same(Find("Player").transform, chosen.transform.parent);
		Assert.Null(chosen.GetComponent<Collider>());
		Run("wait 1");
		Assert.Equal(0.5f, chosen.transform.localScale.x, 2);
		Run("wait 1");
		// One second later the unchosen mask is gone, and the chosen one is gone by six seconds
		// after the hit.
		Assert.Equal(new[] { chosen }, Engine.objects.Intersect(masks));
		Run("wait 4");
		Assert.DoesNotContain(chosen, Engine.objects);

		// Later choices have 2 or 3 masks: their lanes lie evenly about the field's middle.
		MaskManager maskManager = Find("MaskManager").GetComponent<MaskManager>();
		// Games are replayed, restarting on the end screen, for up to 100 rounds until a choice
		// with three masks comes up.
		for (int i = 0; i < 100 && maskManager.currentMasks.Count < 3; i++) {
			if (Run("hit", "wait 1.1").Contains("level gameover")) {
				Game();
				Run("wait 1.1");
				maskManager = Find("MaskManager").GetComponent<MaskManager>();
			}
		}
		Assert.Equal(new[] { -1.0, 0, 1 }, maskManager.currentMasks.Select(m => Math.Round(m.transform.position.z, 3)));
	}

	[Fact]
	public void TheImpressionNearestThePlayerIsChosenAndKeptForTheEndScreen () {
		Game();
		// The first hit takes a mask so the impression encounter follows; steering toward positive
		// z for 1.2 s sets up which impression is nearest.
		string look = Run("wait 2", "hit", "wait 0.1", "steer 1", "wait 1.2", "steer 0", "look");
		List<GameObject> impressions = All("Impression(Clone)");
		Assert.Equal(new[] { -1.0, 0, 1 }, impressions.Select(o => Math.Round(o.transform.position.z, 3)));
		foreach (GameObject impression in impressions) {
			Assert.NotNull(impression.renderer.material.mainTexture);
			Assert.Contains("Impression(Clone) " + impression.renderer.material.name + " at", look);
		}
		Assert.Single(All("ImpressionCollider(Clone)"));
		GameObject chosen = NearestToPlayer(impressions);
		Run("hit");
		// The chosen impression's texture is the only one kept for the end screen.
		Assert.Equal(new[] { chosen.renderer.material.mainTexture }, GameOverScreen.finalImpressions);
		Run("wait 2");
		Assert.Empty(Engine.objects.Intersect(impressions));
	}

	[Fact]
	public void SteeringMovesThePlayerAtACappedSpeedAndItStopsWithNoInput () {
		Game();
		GameObject player = Find("Player");
		Rigidbody body = player.GetComponent<Rigidbody>();
		Run("steer 1", "wait 1");
		float z = player.transform.position.z;
		// One second at full steer passes z 0.5 while the velocity sits at the cap of 1.
		Assert.True(z > 0.5f);
		Assert.Equal(1f, body.velocity.z, 3);
		Run("steer -1", "wait 1");
		Assert.True(player.transform.position.z < z);
		Assert.Equal(-1f, body.velocity.z, 3);
		Run("steer 0", "wait 1");
		// With no input the sideways velocity drops back to 0.
		Assert.Equal(0f, body.velocity.z, 3);
	}

	[Fact]
	public void AMaskColliderLogsWhatEnteredIt () {
		Game();
		// A line that is exactly 'Player', the name of what entered, must be printed.
		Assert.Contains("Player", Run("wait 2", "hit").Split('\n'));
	}

	[Fact]
	public void TheWorldTurnsFasterWhileTheButtonIsHeld () {
		Game();
		Transform world = Find("World").transform;
		float start = world.localEulerAngles.z;
		Run("wait 1");
		// At speed 10 the world turns 10 degrees a second; held, the button makes it 100. The 0.1
		// s waits let a press or release register before measuring.
		Assert.Equal(10, world.localEulerAngles.z - start, 1);
		Run("mouse down", "wait 0.1");
		start = world.localEulerAngles.z;
		Run("wait 1");
		Assert.Equal(100, world.localEulerAngles.z - start, 1);
		Run("mouse up", "wait 0.1");
		start = world.localEulerAngles.z;
		Run("wait 1");
		Assert.Equal(10, world.localEulerAngles.z - start, 1);
	}

	[Fact]
	public void FiveLightsShineAroundTheWorldsSectionAndMoveOn () {
		Game();
		string[] first = { "Light0 intensity 0.25", "Light1 intensity 0.375", "Light13 intensity 0.125", "Light14 intensity 0", "Light15 intensity 0.125" };
		// Only five light lines appear, so the other lights are inactive in this frame; the lit
		// set wraps from Light13 past Light15 to Light1.
		Assert.Equal(first, Run("look").Split('\n').Where(l => l.StartsWith("Light")));
		string[] later = { "Light9 intensity 0.625", "Light10 intensity 0.5", "Light11 intensity 0.375", "Light12 intensity 0.25", "Light13 intensity 0.125" };
		// After a second of the faster turn, the lit set has moved on to Light9 to Light13.
		Assert.Equal(later, Run("mouse down", "wait 1", "mouse up", "look").Split('\n').Where(l => l.StartsWith("Light")));
	}

	[Fact]
	public void TreesAppearOnBothSidesAndGoAfterFifteenSeconds () {
		Game();
		Run("wait 3");
		GameObject first = Find("Tree(Clone)");
		Assert.NotNull(first);
		Run("wait 12");
		// The first tree is still there after 15 s, and gone by 20 s while newer trees are drawn.
		Assert.Contains(first, Engine.objects);
		Assert.Contains("Tree(Clone) Tree at", Run("wait 5", "look"));
		Assert.DoesNotContain(first, Engine.objects);
		float[] sides = All("Tree(Clone)").Select(t => t.transform.position.z).ToArray();
		// Trees stand 1.5 to 2 from the field's middle, on both sides.
		Assert.All(sides, z => Assert.InRange(Math.Abs(z), 1.5f, 2f));
		Assert.Contains(sides, z => z < 0);
		Assert.Contains(sides, z => z > 0);
	}

	[Fact]
	public void TheMusicPlaysWhenTheGameStarts () {
		Assert.Contains("Music plays", Game());
	}

	[Fact]
	public void TheSunAndMoonCircleTheEnvironmentsCentre () {
		Game();
		Vector3 sun = Find("Sun").transform.position;
		Run("wait 1");
		Vector3 centre = Find("Environment").transform.position;
		// Both stay 20 from the centre, and the sun's chord of 2 * 20 * sin(5 degrees), about
		// 3.486, means it swept 10 degrees in one second.
		Assert.Equal(20, Vector3.Distance(Find("Sun").transform.position, centre), 3);
		Assert.Equal(20, Vector3.Distance(Find("Moon").transform.position, centre), 3);
		Assert.Equal(2 * 20 * Math.Sin(5 * Math.PI / 180), Vector3.Distance(Find("Sun").transform.position, sun), 3);
	}

	[Fact]
	public void TheEndScreenDrawsEachChosenImpressionInAFiveByThreeGrid () {
		string output = PlayThrough();
		string[] chosen = Regex.Matches(output, @"plus impression_(\d+)").Select(m => "Impression" + m.Groups[1].Value).ToArray();
		MatchCollection draws = Regex.Matches(Run("look"), @"DrawTexture (\S+) at \((\S+), (\S+), 125, 250\)");
		// One draw more than the chosen impressions is expected; the loop checks only the chosen
		// ones.
		Assert.Equal(chosen.Length + 1, draws.Count);
		for (int k = 0; k < chosen.Length; k++) {
			// Impression k sits at x = 37.5 + 200 * (k % 5), y = 250 * (k / 5): the seventh (k =
			// 6) is at (237.5, 250).
			Match draw = draws.Cast<Match>().Single(d => d.Groups[2].Value == (37.5 + 200 * (k % 5)).ToString() && d.Groups[3].Value == (250 * (k / 5)).ToString());
			Assert.Equal(chosen[k], draw.Groups[1].Value);
		}
	}

	[Fact]
	public void MoveToBringsTheObjectToItsTargetAndTheComponentGoes () {
		Start();
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(1, 2, 3);
		box.AddComponent<MoveScript>().MoveTo(new Vector3(5, 0, -2), 10);
		Run("wait 2");
		// After two seconds the box sits exactly on the target, and the script has removed itself.
		Assert.Equal(new Vector3(5, 0, -2), box.transform.position);
		Assert.Null(box.GetComponent<MoveScript>());
	}
}
