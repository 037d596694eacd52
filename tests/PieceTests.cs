/*
 * Plays the example's levels through Starter and Switch presses and Host time, then reads the
 * pieces' state back: the clip on each hook's Hider, bar positions, deleteList contents, which
 * objects are gone or inactive, alphas, lives and General's flags. Several tests overwrite a
 * component field between Program.Load and the first press, so the signal runs with that state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The signal, the switch, the antenna group, the hooks, the removal
/// chain, the collisions and the Moving piece, on the example's levels.</summary>
public class PieceTests : GameTests
{
	/// <summary>
	/// A hook opened by the signal leaves a clip name here; null means it was never played with
	/// one.
	/// </summary>
	private static string Opening(string hook)
	{
		return Find<tk2dSpriteAnimator>(hook + "Hider").clip;
	}

	[Fact]
	public void StarterSendsTheSignalThroughCablesAndSwitchToTheHookItReaches()
	{
		Program.Load("2");
		Press("Starter");
		Assert.Equal("BarOpen", Opening("HookA"));
		Assert.Null(Opening("HookB"));
	}

	[Fact]
	public void BlockedStarterSendsNothing()
	{
		Program.Load("1");
		Find<General>("General").BlockButton(true);
		Press("Starter");
		Host.Run(0.1f);
		Assert.Null(Opening("Hook"));
		// The moving part is still at x 0, so the blocked press started no slide either.
		Assert.Equal(0, Find<HookControl>("Hook").movingPart.localPosition.x);
	}

	[Fact]
	public void SwitchTurnsClockwiseAndSendsTheSignalTheNewWay()
	{
		Program.Load("2");
		Press("Switch");
		// One press turns the switch by -90 degrees and its first ray from (1,0,0) to (0,-1,0).
		Assert.Equal(new Vector3(0, -1, 0), Find<Switch>("Switch").raycastDirection[0]);
		Assert.Equal(-90, GameObject.Find("Switch").transform.eulerAngles.z);

		Press("Starter");
		Assert.Equal("BarOpen", Opening("HookB"));
		Assert.Null(Opening("HookA"));
	}

	[Fact]
	public void SwitchDoesNotTurnOnceTheLevelIsOver()
	{
		Program.Load("2");
		Find<General>("General").Ending(true);
		Press("Switch");
		Assert.Equal(new Vector3(1, 0, 0), Find<Switch>("Switch").raycastDirection[0]);
		Assert.Equal(0, GameObject.Find("Switch").transform.eulerAngles.z);
	}

	[Fact]
	public void HitOnOneAntennaReachesEveryActiveAntennaOfItsGroup()
	{
		Program.Load("3");
		Press("Starter");
		Assert.True(Find<tk2dSpriteAnimator>("Antena2").playing);
		Assert.Equal("BarOpen", Opening("Hook"));
	}

	[Fact]
	public void DeactivatedAntennaIsSkipped()
	{
		Program.Load("3");
		GameObject.Find("Antena2").SetActive(false);
		Press("Starter");
		Assert.True(Find<tk2dSpriteAnimator>("Antena1").playing);
		// Antena1 still plays but the hook stays shut, so on level 3 the hook is reached through
		// Antena2.
		Assert.Null(Opening("Hook"));
	}

	[Fact]
	public void BarSlidesOutPartByPartThenClosesHidesTheTitleAndCountsTheHookOff()
	{
		Program.Load("1");
		Press("Starter");
		Host.Step();
		// One step moves the part 5 units; with tweens set, the next test sees 2.
		Assert.Equal(5, Find<HookControl>("Hook").movingPart.localPosition.x);
		Host.Run(0.16f);
		Assert.All(new[] { "HookPart1", "HookPart2", "HookPart3" }, part => Assert.Null(GameObject.Find(part)));
		Assert.Equal("BarClose", Opening("Hook"));
		Assert.Contains("sound rollend plays", sounds.ToString());
		// After the bar closes, the title is faded out 0.4 s later and level 2 loads 0.4 s after
		// that.
		Host.Run(0.4f);
		Assert.True(Find<tk2dSprite>("Title").color.a <= 0);
		Host.Run(0.4f);
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void BarWithTweensSlidesByItsPartCountOverTweensValue()
	{
		Program.Load("1");
		Find<HookControl>("Hook").tweens = true;
		Press("Starter");
		Host.Step();
		Assert.Equal(2, Find<HookControl>("Hook").movingPart.localPosition.x);
	}

	[Fact]
	public void FromLevelFortyTheStarterIsBlockedWhileABarRuns()
	{
		Host.Register("40", Levels.Level1);
		Program.Load("40");
		General general = Find<General>("General");
		Press("Starter");
		// Level 1's builder registered as "40" gives level number 40 without a new scene; the
		// press blocks the Starter for about 0.5 s.
		Assert.True(general.IsBBlocked());
		Host.Run(0.5f);
		Assert.False(general.IsBBlocked());
	}

	[Fact]
	public void RemovalChainDropsOnlyItsNumberFromAPieceWithSeveral()
	{
		Program.Load("2");
		Press("Switch");
		Press("Starter");
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("CableB"));
		// Switch and Starter keep entry 1 after the chain removes CableB, so only the chain's own
		// number left their lists.
		Assert.Equal(new[] { 1 }, Find<Switch>("Switch").deleteList);
		Assert.Equal(new[] { 1 }, Find<StartSignal>("Starter").deleteList);
	}

	[Fact]
	public void RemovalChainTakesOneEntryAKickFromAListHoldingItsNumberTwice()
	{
		Program.Load("2");
		Find<StartSignal>("Starter").deleteList = new List<int> { 2, 2 };
		Find<CableChecker>("Cable").deleteList = new List<int> { 2, 2 };
		Find<Switch>("Switch").deleteList = new List<int> { 2, 2 };
		Press("Switch");
		Press("Starter");
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("CableB"));
		// Each list loses one of its two 2s: one entry per kick.
		Assert.Equal(new[] { 2 }, Find<StartSignal>("Starter").deleteList);
		Assert.Equal(new[] { 2 }, Find<CableChecker>("Cable").deleteList);
		Assert.Equal(new[] { 2 }, Find<Switch>("Switch").deleteList);
	}

	[Fact]
	public void RemovalChainFadesATripleWithItsArmsAndTheArmFacingTheKicker()
	{
		Program.Load("3");
		GameObject triple = GameObject.Find("Triple");
		GameObject left = GameObject.Find("TripleLeft");
		GameObject right = GameObject.Find("TripleRight");
		Press("Starter");
		Host.Run(0.6f);
		// The triple goes inactive, its left arm stays active but faded to 0, and the right arm is
		// deactivated.
		Assert.False(triple.activeSelf);
		Assert.True(left.GetComponent<tk2dSprite>().color.a <= 0);
		Assert.True(left.activeSelf);
		Assert.False(right.activeSelf);
		Assert.Empty(GameObject.Find("Antenas").GetComponentsInChildren(typeof(Antena)));
		Assert.Null(GameObject.Find("Starter"));
	}

	[Fact]
	public void AntennaKickedWithANumberItDoesNotHoldLeavesTheTriplesArm()
	{
		Program.Load("3");
		Find<Antena>("Antena1").deleteList = new List<int> { 2 };
		GameObject right = GameObject.Find("TripleRight");
		Press("Starter");
		Host.Run(0.6f);
		// With Antena1 holding only 2, its kick leaves the right arm in place.
		Assert.True(right.activeSelf);
	}

	[Fact]
	public void RemovalChainIsNotPassedAlongABlockedDirection()
	{
		Program.Load("1");
		Find<CableChecker>("Cable").blockTriplePieceFade = new Vector3(-1, 0, 0);
		Press("Starter");
		Host.Run(0.5f);
		// The cable is removed but the Starter stays, as the chain stops at the direction set on
		// the cable.
		Assert.Null(GameObject.Find("Cable"));
		Assert.NotNull(GameObject.Find("Starter"));
	}

	[Fact]
	public void BarRunningIntoAnotherBarCostsALifeShakesAndReturns()
	{
		Program.Load("2");
		General general = Find<General>("General");
		Press("Starter");
		Host.Step();
		// One step after the press the bar hits the other bar: lives drop to 2 and General is
		// faulted and blocked.
		Assert.Equal(2, Find<lifesControl>("Lifes").GetLife());
		Assert.True(general.GetFault());
		Assert.True(general.IsBBlocked());

		// A second later the life icon is gone, the bar is back at 0 and both flags are clear.
		Host.Run(1);
		Assert.Null(GameObject.Find("Life2"));
		Assert.Contains("sound fail plays", sounds.ToString());
		Assert.Equal(0, Find<HookControl>("HookA").movingPart.localPosition.x);
		Assert.False(general.GetFault());
		Assert.False(general.IsBBlocked());
	}

	[Fact]
	public void CollisionWithNoLifeLeftEndsAndReloadsTheLevel()
	{
		Program.Load("2");
		Find<lifesControl>("Lifes").lifes = 0;
		Press("Starter");
		Host.Step();
		// With lifes at 0 the collision ends the level; a second later it is reloaded with 3 lives
		// and ending cleared.
		Assert.True(Find<General>("General").GetEnding());

		Host.Run(1);
		Assert.Equal(3, Find<lifesControl>("Lifes").GetLife());
		Assert.False(Find<General>("General").GetEnding());
	}

	[Fact]
	public void MovingPieceHitBySignalSlidesRightUntilItRunsIntoTheWall()
	{
		Program.Load("3");
		GameObject moving = GameObject.Find("Moving");
		GameObject antena = GameObject.Find("Antena1");
		Press("Starter");
		Host.Step();
		Assert.Equal(8, moving.layer);
		// The hit puts it on layer 8 at x 42; it stops 20 units on, at 62, with Antena1 as
		// lastCable.
		Assert.Equal(42, moving.transform.position.x);
		Host.Run(1);
		Assert.Equal(62, moving.transform.position.x);
		Assert.Same(antena, moving.GetComponent<HookMove>().lastCable);
	}
}
