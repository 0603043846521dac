// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members that src/ calls, plus what the host needs to build scenes.
// It draws nothing; Host.cs runs the lifecycle.
using System.Collections;

namespace UnityEngine {

public class Object {
	public string name { get; set; }

	// Takes effect at the end of the frame, or after t seconds of game time.
	public static void Destroy(Object obj, float t = 0f) => Host.Destroy((GameObject)obj, t);

	// Copies the object with its children and components; the copy is a new active root named
	// "NAME(Clone)", wakes at once, and each renderer gets its own copy of the material.
	public static GameObject Instantiate(GameObject original) {
		GameObject copia = Copy(original, null);
		copia.name = original.name + "(Clone)";
		Host.Wake(copia);
		return copia;
	}

	static GameObject Copy(GameObject original, Transform parent) {
		GameObject g = new GameObject(original.name, original.transform.GetType());
		g.active = original.active;
		Transform t = g.transform;
		t.localPosition = original.transform.localPosition;
		t.localRotation = original.transform.localRotation;
		t.localScale = original.transform.localScale;
		t.SetParent(parent, false);
		foreach (Component c in original.components) {
			if (c is Transform) continue;
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = g;
			if (k is MonoBehaviour m) m.awoken = m.started = false;
			if (k is Renderer r) r.material = new Material(r.material);
			g.components.Add(k);
		}
		foreach (Transform hijo in original.transform.children) Copy(hijo.gameObject, t);
		return g;
	}
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new();
	internal bool active = true, destroyed;

	public GameObject(string name, params Type[] components) {
		this.name = name;
		Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
		t.gameObject = this;
		this.components.Add(t);
		Host.roots.Add(t);
		foreach (Type tipo in components) if (!typeof(Transform).IsAssignableFrom(tipo)) AddComponent(tipo);
	}

	public Transform transform => (Transform)components[0];
	public bool activeSelf => active;
	public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public Component AddComponent(Type tipo) {
		Component c = (Component)Activator.CreateInstance(tipo);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	// A behaviour on an inactive object wakes when it is first activated.
	public void SetActive(bool value) {
		active = value;
		if (value) Host.Wake(this);
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

	// The object itself first, then depth first, active objects only.
	public T[] GetComponentsInChildren<T>() {
		List<T> lista = new();
		Collect(this, lista);
		return lista.ToArray();
	}

	static void Collect<T>(GameObject g, List<T> lista) {
		if (!g.activeInHierarchy) return;
		lista.AddRange(g.components.OfType<T>());
		foreach (Transform hijo in g.transform.children) Collect(hijo.gameObject, lista);
	}

	// Calls the named method on each behaviour that has it, as the engine's messages do.
	public void SendMessage(string methodName, object value = null) {
		foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) Host.Call(m, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Transform : Component {
	internal readonly List<Transform> children = new();
	public Transform parent { get; private set; }
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);

	public Vector3 position {
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
	}

	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
	}

	public Vector3 forward => rotation * new Vector3(0, 0, 1);
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];

	// Appends as the last child.
	public void SetParent(Transform parent, bool worldPositionStays = true) {
		Vector3 p = position;
		Quaternion r = rotation;
		(this.parent == null ? Host.roots : this.parent.children).Remove(this);
		this.parent = parent;
		(parent == null ? Host.roots : parent.children).Add(this);
		if (worldPositionStays) {
			position = p;
			rotation = r;
		}
	}

	public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
}

public class RectTransform : Transform { }

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	// Runs to its first yield at once.
	public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
}
}
