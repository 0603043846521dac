// Stand-in for the Unity engine's services and components that src/ calls: Time, Application,
// Screen, Camera, PlayerPrefs, Resources, materials and renderers, audio, Animator, Rigidbody,
// colliders and particles. It draws nothing, plays nothing and simulates no physics: a Rigidbody's
// velocity moves its object each frame, an AudioSource plays for its clip's length, and the art,
// which is not in the project, loads as blank textures named after their paths.
namespace UnityEngine {

public static class Time {
	public static float deltaTime, time;
	public static float timeScale = 1;
}

public static class Application {
	public static int targetFrameRate;
	// The folder the host names; PlayerPrefs and the game's files live there.
	public static string persistentDataPath = ".";
}

public static class Screen {
	public static int width = 1920, height = 1080;
}

public class Camera : Behaviour {
	public float fieldOfView = 60;
	public static Camera main => Host.Active().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

// Kept in a file under Application.persistentDataPath, so a choice survives a restart.
public static class PlayerPrefs {
	static string Archivo => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

	static Dictionary<string, int> Lee() => !File.Exists(Archivo) ? new() :
		File.ReadAllLines(Archivo).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

	public static int GetInt(string key) => Lee().TryGetValue(key, out int v) ? v : 0;

	public static void SetInt(string key, int value) {
		Dictionary<string, int> d = Lee();
		d[key] = value;
		File.WriteAllLines(Archivo, d.Select(p => p.Key + "=" + p.Value));
	}

	public static void Save() { }
}

public static class Resources {
	public static Object Load(string path) => new Texture { name = path };
	public static T Load<T>(string path) where T : Object => (T)Load(path);
}

public class Texture : Object { }

public class Shader : Object {
	public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object {
	readonly Dictionary<string, Texture> texturas = new();
	public Material(Shader shader) { }
	public Material(Material source) => texturas = new(source.texturas);
	public void SetTexture(string name, Texture value) => texturas[name] = value;
	public Texture GetTexture(string name) => texturas.GetValueOrDefault(name);
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material((Shader)null);
}

public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }

public class AudioClip : Object {
	public float length;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	float desde = float.MinValue;
	public bool isPlaying => clip != null && Time.time < desde + clip.length;

	public void Play() {
		if (clip == null) return;
		desde = Time.time;
		Host.log.Add("sound " + clip.name);
	}
}

// Stores the integers set on it; it plays no animation. Each set makes a new table, so a copy
// made by Instantiate keeps its own.
public class Animator : Behaviour {
	public float speed = 1;
	Dictionary<string, int> enteros = new();
	public void SetInteger(string name, int value) => enteros = new(enteros) { [name] = value };
	public int GetInteger(string name) => enteros.GetValueOrDefault(name);
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
	public void MoveRotation(Quaternion rot) => transform.rotation = rot;
}

public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger;
}

public class BoxCollider : Collider { }
public class CapsuleCollider : Collider { }

public class Collision {
	public GameObject gameObject;
}

public class ParticleSystem : Component {
	public float duration = 1;
	public void Play() { }
}
}
