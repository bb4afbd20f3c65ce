/*
 * Builds a fresh square patrol of side 10 at speed 5 through Scene, advances it frame by frame
 * through Example, and checks its target, position, heading, tiles and timed calls. Until records
 * the starting target and then each change of target as a letter, so "BCDA" means B, then C, D and
 * A. Tests set Rotate's public flags directly and call its methods by name.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using N = System.Numerics;

// One class, as Time is shared state.
public class RotateTests {
	static Rotate Scene () {
		Rotate patroller = Example.Build (5f, new[] { "0,0,0", "10,0,0", "10,0,10", "0,0,10" });
		Example.Send (patroller, "Awake");
		Example.Send (patroller, "Start");
		return patroller;
	}

	// Gives the targets in turn.
	static string Until (Rotate patroller, float time) {
		string targets = Example.Target (patroller);
		while (Time.time < time) {
			Example.Step (patroller);
			if (!targets.EndsWith (Example.Target (patroller))) targets += Example.Target (patroller);
		}
		return targets;
	}

	[Fact]
	public void PatrolTurnsAndWalksToEachPointInTurn () {
		Rotate patroller = Scene ();
		Assert.Equal ("AB", Until (patroller, 1f));
		// About 5 units: one second at speed 5 along the side from A to B.
		Assert.InRange (patroller.transform.position.x, 4.8f, 5.1f);
		Assert.InRange (N.Vector3.Transform (N.Vector3.UnitZ, patroller.transform.rotation.value).X, 0.9f, 1f);
		Assert.Equal ("BCDA", Until (patroller, 36f));
	}

	[Fact]
	public void ReachingCTurnsTilesOffAfterTenSecondsAndSendsToDAfterThirty () {
		Rotate patroller = Scene ();
		Until (patroller, 3.7f);
		float reachedC = Time.time;
		// The checks at 9 and 10.05 s bracket the ten-second switch-off, with 0.05 s (three frames
		// of 1/60 s) as margin.
		Until (patroller, reachedC + 9f);
		Assert.True (patroller.tiles[1].activeSelf);
		Until (patroller, reachedC + 10.05f);
		Assert.DoesNotContain (patroller.tiles, tile => tile.activeSelf);
		Until (patroller, reachedC + 29.9f);
		Assert.False (patroller.Ismoving);
		// Until begins with the current target, so "D" alone means D was already the target and
		// stayed so past the 30 s mark.
		Assert.Equal ("D", Until (patroller, reachedC + 30.05f));
		Assert.True (patroller.Ismoving);
	}

	[Fact]
	public void StoppedPatrollerWaitsUntilSentOn () {
		Rotate patroller = Scene ();
		patroller.Ismoving = patroller.pA = false;
		patroller.pC = true;
		Until (patroller, 1f);
		Assert.Equal (0f, patroller.transform.position.x);
		foreach (char point in "BCD") {
			patroller.Ismoving = false;
			Example.Send (patroller, "MovementActive" + point);
			Assert.Equal (point + "", Example.Target (patroller));
			Assert.True (patroller.Ismoving);
		}
		Until (patroller, 1.1f);
		Assert.True (patroller.transform.position.z > 0f);
	}

	[Fact]
	public void InstanceIsThePatrollerThatWokeLast () {
		Scene ();
		Assert.Same (Scene (), Rotate.Instance);
	}

	[Fact]
	public void StartSetsTimeScaleTakesAnimatorAndAimsAtAWhenMoving () {
		Rotate patroller = Scene ();
		patroller.pA = false;
		// Time scale is zeroed so the next Start can be seen setting it back to 1.
		Time.timeScale = 0f;
		Example.Send (patroller, "Start");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (patroller.pA);
		Assert.Same (patroller.GetComponent<Animator> (), typeof (Rotate).GetField ("anim", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (patroller));
		patroller.pA = patroller.Ismoving = false;
		Example.Send (patroller, "Start");
		Assert.False (patroller.pA);
	}

	[Fact]
	public void ArrivalChecksForBCAndDRunWhileStoppedButNotForA () {
		Rotate patroller = Scene ();
		patroller.Ismoving = false;
		Assert.Equal ("A", Until (patroller, 0.1f));
		patroller.pA = false;
		patroller.pB = true;
		// Here 1.5 off in x from B does not count as arrival, while 0.5 off in x and z with y off
		// by 3 does, moving the target on to C.
		patroller.transform.position = new Vector3 (11.5f, 0f, 0f);
		Assert.Equal ("B", Until (patroller, 0.2f));
		patroller.transform.position = new Vector3 (10.5f, 3f, -0.5f);
		Assert.Equal ("BC", Until (patroller, 0.3f));
	}
}
