// Plays the engine's part for src/Rotate.cs: builds the scene, then runs frames of 1/60 s.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Example {
	public static void Main (string[] args) {
		// args[0] is the speed, args[1] the game time to run for, and the range 2..6 gives the
		// four points A to D, each as x,y,z.
		Rotate patroller = Build (Number (args[0]), args[2..6]);
		Send (patroller, "Awake");
		Send (patroller, "Start");
		string state = null;
		// Step runs after each check, so state is first read at time 0; a line prints only when
		// the target or the tile state changes.
		for (float seconds = Number (args[1]); Time.time < seconds; Step (patroller)) {
			string now = Target (patroller) + (patroller.tiles[0].activeSelf ? "" : ", tiles off");
			if (now != state) {
				state = now;
				Vector3 p = patroller.transform.position;
				Console.WriteLine (FormattableString.Invariant ($"{Time.time:F2} s ({p.x:F2}, {p.y:F2}, {p.z:F2}) -> {now}"));
			}
		}
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static Vector3 Point (string xyz) {
		float[] v = Array.ConvertAll (xyz.Split (','), Number);
		return new Vector3 (v[0], v[1], v[2]);
	}

	// The patroller starts at the origin, at game time 0.
	public static Rotate Build (float speed, string[] points) {
		GameObject[] point = Array.ConvertAll (points, p => new GameObject { transform = { position = Point (p) } });
		GameObject body = new GameObject ();
		body.AddComponent<Animator> ();
		Rotate patroller = body.AddComponent<Rotate> ();
		patroller.pointa = point[0];
		patroller.pointb = point[1];
		patroller.pointc = point[2];
		patroller.pointd = point[3];
		patroller.tiles = new[] { new GameObject (), new GameObject () };
		patroller.speed = speed;
		patroller.Ismoving = true;
		// Time is static, so the clock is reset for each new scene.
		Time.time = 0f;
		return patroller;
	}

	// One frame: Update, then each invoked method that is due, by name.
	public static void Step (Rotate patroller) {
		// At time scale 1 each frame adds 1/60 s, so sixty frames make one second.
		Time.deltaTime = Time.timeScale / 60f;
		Time.time += Time.deltaTime;
		Send (patroller, "Update");
		// FindAll copies the due calls, so removing inside the loop is allowed; calls invoked by
		// them run on a later frame.
		foreach (var call in patroller.invoked.FindAll (c => c.due <= Time.time)) {
			patroller.invoked.Remove (call);
			Send (patroller, call.name);
		}
	}

	public static void Send (Rotate patroller, string method) {
		typeof (Rotate).GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (patroller, null);
	}

	public static string Target (Rotate patroller) {
		// The first set flag in the order A, B, C, D wins; none set gives "-".
		return patroller.pA ? "A" : patroller.pB ? "B" : patroller.pC ? "C" : patroller.pD ? "D" : "-";
	}
}
