// Stand-in for the Unity engine's objects, components, math and devices: only the members that the
// game's scripts and the example call. Nothing is rendered and no physics runs; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only Awake follows here; OnEnable and OnDisable are never sent, unlike Unity, which
		/// sends them when an object turns active or inactive.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			if (value && !Engine.loading && activeInHierarchy) {
				Wake ();
			}
		}

		// Awake runs once, when the object is first active in the hierarchy, disabled behaviours included.
		internal void Wake () {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				if (!b.awoken) {
					b.awoken = true;
					b.Send ("Awake");
				}
			}
			foreach (Transform child in transform.children.ToList ()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.Wake ();
				}
			}
		}

		/// <summary>
		/// Awake is not called here when a component is added to an active object, unlike Unity,
		/// which calls it at once. It waits for Engine's scene load or a later SetActive (true).
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>
		/// A method name that no behaviour defines is skipped silently here, unlike Unity, whose
		/// default SendMessage logs an error when there is no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				b.Send (methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag that was never defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print (object message) {
			Console.WriteLine (message);
		}

		// Messages, Invoke and coroutines find their method by name, private ones included.
		internal object Send (string methodName, params object[] args) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (this, args);
		}

		public void Invoke (string methodName, float time) {
			Engine.Later (time, this, methodName, null);
		}

		public void StartCoroutine (string methodName) {
			Engine.Step (this, (IEnumerator)Send (methodName));
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove (this);
				up = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position); }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public void LookAt (Transform target) {
			Vector3 forward = target.position - position;
			if (Vector3.Distance (forward, new Vector3 ()) > 0) {
				rotation = Quaternion.LookRotation (forward);
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal System.Numerics.Vector3 v { get { return new System.Numerics.Vector3 (x, y, z); } }
		internal static Vector3 of (System.Numerics.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return of (a.v + b.v); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return of (a.v - b.v); }
		public static Vector3 operator * (Vector3 a, float d) { return of (a.v * d); }

		public static float Distance (Vector3 a, Vector3 b) {
			return System.Numerics.Vector3.Distance (a.v, b.v);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Unity's conventions: y up, z forward, Euler angles in degrees applied z, then x, then y.
	public struct Quaternion {
		System.Numerics.Quaternion q;

		Quaternion (System.Numerics.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion (System.Numerics.Quaternion.Identity); } }

		public static Quaternion Euler (float x, float y, float z) {
			const float rad = MathF.PI / 180;
			return new Quaternion (System.Numerics.Quaternion.CreateFromYawPitchRoll (y * rad, x * rad, z * rad));
		}

		public static Quaternion LookRotation (Vector3 forward) {
			float yaw = MathF.Atan2 (forward.x, forward.z);
			float pitch = MathF.Atan2 (-forward.y, MathF.Sqrt (forward.x * forward.x + forward.z * forward.z));
			return new Quaternion (System.Numerics.Quaternion.CreateFromYawPitchRoll (yaw, pitch, 0));
		}

		public static Quaternion Inverse (Quaternion r) { return new Quaternion (System.Numerics.Quaternion.Inverse (r.q)); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion r, Vector3 p) { return Vector3.of (System.Numerics.Vector3.Transform (p.v, r.q)); }

		public static float Angle (Quaternion a, Quaternion b) {
			float dot = Math.Min (Math.Abs (System.Numerics.Quaternion.Dot (a.q, b.q)), 1f);
			return 2 * MathF.Acos (dot) * 180 / MathF.PI;
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle (from, to);
			return angle <= maxDegreesDelta ? to : new Quaternion (System.Numerics.Quaternion.Slerp (from.q, to.q, maxDegreesDelta / angle));
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}

		public static float Max (float a, float b) {
			return Math.Max (a, b);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	// Kept as key=value lines in a plain file in the working folder, so progress survives a restart.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () {
			Dictionary<string, int> prefs = new Dictionary<string, int> ();
			if (File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					string[] pair = line.Split ('=');
					prefs [pair [0]] = int.Parse (pair [1]);
				}
			}
			return prefs;
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Read ().TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			if (!AudioListener.pause) {
				Console.WriteLine ("sound: " + clip.name);
			}
		}
	}

	public class Animator : Behaviour {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider { }

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	// No Android here: an object records what is set on it, and startActivity prints the intent.
	public class AndroidJavaObject {
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public AndroidJavaObject (string className) { }

		public T Call<T> (string methodName, params object[] args) {
			values [methodName == "putExtra" ? (string)args [0] : methodName] = args [args.Length - 1];
			return (T)(object)this;
		}

		public void Call (string methodName, params object[] args) {
			Console.WriteLine (methodName + ": " + string.Join (", ", ((AndroidJavaObject)args [0]).values.Select (v => v.Key + " " + v.Value)));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }

		// The intent's constants: ACTION_SEND is "android.intent.action.SEND", EXTRA_TEXT "android.intent.extra.TEXT".
		public T GetStatic<T> (string fieldName) {
			if (typeof (T) == typeof (AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject (fieldName);
			}
			string[] parts = fieldName.Split ('_', 2);
			return (T)(object)("android.intent." + parts [0].ToLower () + "." + parts [1]);
		}
	}
}
