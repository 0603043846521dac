// The small host part of the engine stand-in: it holds the loaded scene's objects, runs frames of
// 1/60 s (Start, Update, coroutines, Rigidbody movement, deferred Destroy, scene loads) and keeps
// a log of what the example prints (scenes loaded, sounds played, calls to the Android activity).
using System.Collections;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	// Builders of the scenes, by name; the example fills it.
	public static readonly Dictionary<string, Action> scenes = new();
	// "scene NAME", "sound NAME" and "activity ..." lines, in order, until the example takes them.
	public static readonly List<string> log = new();
	internal static readonly List<Transform> roots = new();
	static readonly List<Rutina> rutinas = new();
	static readonly List<(GameObject obj, float at)> destroys = new();
	static string pending;
	static int frame;

	class Rutina {
		public MonoBehaviour owner;
		public IEnumerator e;
		public float until;
		public int frame;
	}

	public static IEnumerable<GameObject> Active() => roots.ToArray().SelectMany(t => Active(t.gameObject));

	static IEnumerable<GameObject> Active(GameObject g) {
		if (!g.activeInHierarchy) return Enumerable.Empty<GameObject>();
		return new[] { g }.Concat(g.transform.children.ToArray().SelectMany(t => Active(t.gameObject)));
	}

	internal static void Request(string scene) => pending = scene;

	// Drops the old scene's objects and coroutines, builds the new one and wakes it.
	public static void Load(string scene) {
		pending = null;
		roots.Clear();
		rutinas.Clear();
		destroys.Clear();
		scenes[scene]();
		log.Add("scene " + scene);
		foreach (Transform t in roots.ToArray()) Wake(t.gameObject);
	}

	// Awake for every behaviour on the object and its children that is active and not awake yet.
	internal static void Wake(GameObject g) {
		if (!g.activeInHierarchy) return;
		foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) {
			if (m.awoken) continue;
			m.awoken = true;
			Call(m, "Awake", null);
		}
		foreach (Transform hijo in g.transform.children.ToArray()) Wake(hijo.gameObject);
	}

	public static void Frame() {
		frame++;
		Time.deltaTime = Time.timeScale / 60f;
		Time.time += Time.deltaTime;
		MonoBehaviour[] activos = Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToArray();
		foreach (MonoBehaviour m in activos) {
			if (m.started) continue;
			m.started = true;
			Call(m, "Start", null);
		}
		foreach (MonoBehaviour m in activos) if (m.gameObject.activeInHierarchy) Call(m, "Update", null);
		foreach (Rutina r in rutinas.ToArray()) {
			if (!r.owner.gameObject.activeInHierarchy) rutinas.Remove(r);
			else if (r.frame < frame && Time.time >= r.until) Step(r);
		}
		foreach (Rigidbody rb in Active().SelectMany(g => g.GetComponents<Rigidbody>()))
			rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
		foreach (var d in destroys.ToArray()) {
			if (d.at > Time.time) continue;
			destroys.Remove(d);
			d.obj.transform.SetParent(null);
			roots.Remove(d.obj.transform);
			d.obj.destroyed = true;
		}
		if (pending != null) Load(pending);
	}

	internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, Time.time + t));

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e) {
		Rutina r = new Rutina { owner = owner, e = e };
		rutinas.Add(r);
		Step(r);
	}

	// Runs the coroutine to its next yield: null (or a WWW, done when made) waits a frame,
	// WaitForSeconds game time.
	static void Step(Rutina r) {
		r.frame = frame;
		if (!r.e.MoveNext()) {
			rutinas.Remove(r);
			return;
		}
		r.until = r.e.Current is WaitForSeconds s ? Time.time + s.seconds : 0;
	}

	public static void Call(MonoBehaviour m, string method, object value) {
		MethodInfo f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) return;
		f.Invoke(m, f.GetParameters().Length == 0 ? null : new[] { value });
	}
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}
}
