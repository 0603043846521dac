// Stand-in for the Unity engine's UI, event system and scene manager: Text holds its string and
// colour; the event system says the pointer is over a button while the host's finger is on it;
// scene loads take effect at the end of the frame (Host.cs).
namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
		public Color color;
	}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData { }

	public class PointerEventData : BaseEventData {
		public int pointerId;
		public Vector2 position;
	}

	public class EventSystem {
		public static EventSystem current = new EventSystem();
		// Set by the host while its finger is on the button it taps.
		public bool fingerOnButton;
		public bool IsPointerOverGameObject(int pointerId) => fingerOnButton;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) => Host.Request(sceneName);
		public static void LoadSceneAsync(string sceneName) => Host.Request(sceneName);
	}
}
