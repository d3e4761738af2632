// Stand-in for Unity's UI components (UnityEngine.UI) and the scene-management namespace that
// three scripts import and use nothing of; drawing is the engine's.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Color color;
	}
}

namespace UnityEngine.SceneManagement { }
