// The start: plays Unity's part. It registers the three scenes by build index, loads scene 0 and reads
// commands, one a line, from standard input; after each it prints the screen (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		Run (Console.In);
	}

	public static void Run (TextReader input) {
		Engine.scenes.Clear ();
		Engine.scenes.AddRange (new Action[] { Scenes.Splash, Scenes.Menu, Scenes.Gameplay });
		Engine.Begin ();
		Settle ();
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			try {
				Do (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Settle ();
		}
	}

	// Zero-length frames until no scene load is pending, so that a new scene has run Start; then the screen.
	static void Settle () {
		while (Engine.Frame (0)) { }
		if (Engine.quit) {
			return;
		}
		Console.WriteLine ("scene " + Engine.scene);
		GameObject canvas = GameObject.Find ("Canvas");
		if (canvas != null) {
			Draw (canvas.transform, "  ");
		}
	}

	static void Do (string[] words) {
		if (words.Length == 0) {
			return;
		}
		if (words [0] == "wait") {
			for (int i = (int)Math.Round (double.Parse (words [1], CultureInfo.InvariantCulture) / 0.02); i > 0 && !Engine.quit; i--) {
				Engine.Frame (0.02f);
			}
		} else if (words [0] == "key") {
			Engine.keysUp.Add (Enum.Parse<KeyCode> (words [1]));
		} else if (words [0] == "drive") {
			// The physics engine's part: the bus is placed in the trigger and handed its collider.
			GameObject trigger = Active (string.Join (" ", words.Skip (1)));
			GameObject bus = GameObject.FindGameObjectWithTag ("bus");
			bus.transform.position = trigger.transform.position;
			bus.SendMessage ("OnTriggerEnter", trigger.GetComponent<Collider> ());
		} else if (words [0] == "show") {
			string name = string.Join (" ", words.Skip (1));
			GameObject o = Engine.objects.Find (g => g.name == name) ?? throw new Exception ("no object " + name);
			Console.WriteLine (o.name + (o.activeSelf ? " active" : " inactive") + " at " + o.transform.position);
			foreach (Component c in o.GetComponents<Component> ().Where (c => !(c is Transform))) {
				var fields = c.GetType ().GetFields ().Where (f => !f.IsStatic && !f.IsDefined (typeof (HideInInspector)));
				Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", fields.Select (f => f.Name + " " + Value (f.GetValue (c)))));
			}
		} else {
			// A UI button: the named object's scripts' public method, its argument converted to the parameter's type.
			bool called = false;
			foreach (MonoBehaviour b in Active (words [0]).GetComponents<MonoBehaviour> ()) {
				MethodInfo m = b.GetType ().GetMethod (words [1]);
				m?.Invoke (b, m.GetParameters ().Select (p => Convert.ChangeType (words [2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
				called |= m != null;
			}
			if (!called) {
				throw new Exception ("no method " + words [1]);
			}
		}
	}

	static GameObject Active (string name) {
		return GameObject.Find (name) ?? throw new Exception ("no active object " + name);
	}

	static string Value (object v) {
		if (v is Component c) {
			return c.gameObject.name;
		}
		if (v is UnityEngine.Object o) {
			return o.name;
		}
		if (v is IEnumerable e && !(v is string)) {
			return "[" + string.Join (", ", e.Cast<object> ().Select (Value)) + "]";
		}
		return v == null ? "null" : v.ToString ();
	}

	// An active panel on a line of its own, with its active leaves: texts quoted, images with their sprite,
	// buttons [on] when they can be pressed and [off] when not.
	static void Draw (Transform t, string indent) {
		var shown = t.Cast<Transform> ().Where (c => c.gameObject.activeSelf).ToList ();
		var leaves = shown.Where (c => c.childCount == 0).Select (c => Label (c.gameObject));
		Console.WriteLine (indent + Label (t.gameObject) + (leaves.Any () ? ": " + string.Join (" ", leaves) : ""));
		foreach (Transform c in shown.Where (c => c.childCount > 0)) {
			Draw (c, indent + "  ");
		}
	}

	static string Label (GameObject o) {
		Text text = o.GetComponent<Text> ();
		Image image = o.GetComponent<Image> ();
		Button button = o.GetComponent<Button> ();
		return o.name + (text == null ? "" : " \"" + text.text + "\"") + (image == null ? "" : " (" + image.sprite?.name + ")")
			+ (button == null ? "" : button.interactable ? "[on]" : "[off]");
	}
}
