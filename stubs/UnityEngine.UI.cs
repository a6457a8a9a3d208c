// Stand-in for Unity's UI package: the state that the scripts set; the example prints it as the screen.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
