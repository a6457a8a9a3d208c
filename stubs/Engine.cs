// Stand-in for the Unity engine's player loop: scenes by build index, frames, time, input, Invoke and
// coroutines, and UnityEngine.SceneManagement. The example registers the scenes' builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<Action> scenes = new List<Action> ();
		public static int scene = -1;
		public static bool quit;
		internal static int pending = -1;
		internal static bool loading;
		internal static double time;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();
		static readonly List<(double due, MonoBehaviour behaviour, string method, IEnumerator routine)> timers = new List<(double, MonoBehaviour, string, IEnumerator)> ();

		public static void Begin () {
			time = 0;
			quit = false;
			pending = -1;
			Time.timeScale = 1;
			Load (0);
		}

		// The old scene's objects, invokes and coroutines go; the new scene is built, then Awake runs.
		static void Load (int index) {
			objects.Clear ();
			timers.Clear ();
			scene = index;
			loading = true;
			scenes [index] ();
			loading = false;
			foreach (GameObject o in objects.ToList ()) {
				if (o.transform.parent == null && o.activeSelf) {
					o.Wake ();
				}
			}
		}

		// One frame of the given length: Start, Update, then the invokes and coroutines that are due, then a
		// scene load that was asked for. Returns whether a scene was loaded.
		public static bool Frame (float length) {
			Time.deltaTime = length * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in live.Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			foreach (MonoBehaviour b in live.Where (b => b.enabled && b.gameObject.activeInHierarchy)) {
				b.Send ("Update");
			}
			var due = timers.Where (t => t.due <= time + 1e-6).OrderBy (t => t.due).ToList ();
			timers.RemoveAll (t => due.Contains (t));
			foreach (var t in due) {
				if (t.routine == null) {
					t.behaviour.Send (t.method);
				} else {
					Step (t.behaviour, t.routine);
				}
			}
			keysUp.Clear ();
			if (pending < 0) {
				return false;
			}
			int index = pending;
			pending = -1;
			Load (index);
			return true;
		}

		internal static void Later (double delay, MonoBehaviour behaviour, string method, IEnumerator routine) {
			timers.Add ((time + delay, behaviour, method, routine));
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts scaled time, anything else waits a frame.
		internal static void Step (MonoBehaviour behaviour, IEnumerator routine) {
			if (routine.MoveNext ()) {
				Later (routine.Current is WaitForSeconds w ? w.seconds : 0, behaviour, null, routine);
			}
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { R }

	public static class Input {
		public static bool GetKeyUp (KeyCode key) {
			return Engine.keysUp.Contains (key);
		}
	}

	public static class Application {
		public const string identifier = "com.example.busgame";

		public static int loadedLevel { get { return Engine.scene; } }

		public static void LoadLevel (int index) {
			Engine.pending = index;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open: " + url);
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) {
			Engine.pending = sceneBuildIndex;
		}

		public static Scene GetActiveScene () {
			return new Scene { buildIndex = Engine.scene };
		}
	}
}
