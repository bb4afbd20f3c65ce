// A plain stand-in for the Unity engine, not Unity: only what src/Rotate.cs and example/ call.
// The maths is handed on to System.Numerics.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 up = new Vector3 (0f, 1f, 0f);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal N.Vector3 Numerics { get { return new N.Vector3 (x, y, z); } }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.Numerics - b.Numerics); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			N.Vector3 toTarget = target.Numerics - current.Numerics;
			float distance = toTarget.Length ();
			if (distance <= maxDistanceDelta) return target;
			return new Vector3 (current.Numerics + toTarget / distance * maxDistanceDelta);
		}
	}

	public struct Quaternion {
		public N.Quaternion value;
		public static readonly Quaternion identity = new Quaternion { value = N.Quaternion.Identity };
		// Turns +z along forward and +y toward up; a zero forward gives no rotation.
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			if (forward.Numerics == N.Vector3.Zero) return identity;
			N.Matrix4x4 m = N.Matrix4x4.CreateWorld (N.Vector3.Zero, -forward.Numerics, up.Numerics);
			return new Quaternion { value = N.Quaternion.CreateFromRotationMatrix (m) };
		}
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion { value = N.Quaternion.Slerp (a.value, b.value, Math.Clamp (t, 0f, 1f)) };
		}
	}

	/// <summary>
	/// Plain fields here, set by the caller; Unity's time and deltaTime are read-only and advanced
	/// by the engine.
	/// </summary>
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class GameObject {
		public Transform transform = new Transform ();
		public List<Component> components = new List<Component> ();
		public bool activeSelf = true;
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component {
			return (T)gameObject.components.Find (c => c is T);
		}
	}

	public class Animator : Component { }

	public class MonoBehaviour : Component {
		// Each method's name and the game time when it is due.
		public List<(string name, float due)> invoked = new List<(string, float)> ();
		/// <summary>
		/// Invoke only records the call here and never runs it, unlike Unity, which calls the
		/// method once the delay passes.
		/// </summary>
		public void Invoke (string methodName, float time) {
			invoked.Add ((methodName, Time.time + time));
		}
	}
}
