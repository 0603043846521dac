// The host's scenes, built in code in place of the engine's scene files: each holds just the
// objects, components and children that the scripts look up, with blank textures and sound clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes {
	// The character of the maze scenes, which `touch` runs into.
	public static GameObject character;

	public static void Register() {
		Host.scenes["Menu"] = Menu;
		Host.scenes["Settings"] = Settings;
		Host.scenes["Custom"] = Custom;
		Host.scenes["Juego"] = () => Maze(false);
		Host.scenes["zombie"] = () => Maze(true);
	}

	static GameObject Obj(string name, Transform parent, params Type[] types) {
		GameObject g = new GameObject(name, types);
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}

	static GameObject Inactive(string name, Transform parent, params Type[] types) {
		GameObject g = Obj(name, parent, types);
		g.SetActive(false);
		return g;
	}

	static void Buttons(Transform parent, params int[] ids) {
		foreach (int id in ids)
			Obj("Button" + id, parent, typeof(RectTransform), typeof(UIBoton)).GetComponent<UIBoton>().id = id;
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text t = Obj(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

	// The "Main Camera" with the scene's script and its AudioSources (clip 0: the click).
	static T MainCamera<T>(params string[] clips) where T : Component {
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(T));
		foreach (string c in clips) cam.AddComponent<AudioSource>().clip = Clip(c);
		return cam.GetComponent<T>();
	}

	static void Menu() {
		CamMenu cam = MainCamera<CamMenu>("click", "music");
		CamMenuC c = Obj("Menu", null, typeof(CamMenuC)).GetComponent<CamMenuC>();
		cam.control = c;
		c.m = Obj("Background", c.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		c.t = Resources.Load<Texture>("menu");
		c.z = Resources.Load<Texture>("menuZombie");
		c.m.material.SetTexture("_MainTex", c.t);
		Transform panels = Obj("Panels", c.transform).transform;
		Transform main = Obj("Main", panels).transform;
		Buttons(main, 3, 0, 1, 2, 4, 5, 12);
		main.GetChild(1).gameObject.AddComponent<Text>().text = "Button 0";
		main.GetChild(2).gameObject.AddComponent<Text>().text = "Button 1";
		Buttons(Inactive("Levels", panels).transform, 7, 8, 9, 10, 11);
		Buttons(Inactive("Back", panels).transform, 6);
		Inactive("Loading", c.transform);
	}

	static void Settings() {
		CamSet cam = MainCamera<CamSet>("click");
		Transform ui = Obj("UI", null).transform;
		cam.soni = Label("Sound", ui);
		cam.controles = Label("Control", ui);
		Buttons(ui, 0, 1, 2, 3, 4);
	}

	static void Custom() {
		CustomCam cam = MainCamera<CustomCam>("click");
		Transform prefabs = Inactive("Prefabs", null).transform;
		cam.craft = Obj("Craft", prefabs, typeof(Rotar), typeof(Rigidbody), typeof(Animator));
		Obj("Body", cam.craft.transform, typeof(SkinnedMeshRenderer));
		cam.mundo = Obj("Mundo", prefabs, typeof(MeshRenderer));
		Buttons(Obj("UI", null).transform, 0, 1, 2, 3, 4);
	}

	// "Juego" and "zombie": one builder, the script and the zombie prefab told apart.
	static void Maze(bool zombie) {
		MonoBehaviour cam = zombie ? MainCamera<ZombieCam>("click") : MainCamera<JuegoCam>("click");
		cam.transform.position = new Vector3(-6, 8, 0);
		cam.transform.rotation = Quaternion.Euler(43.1436f, 75.22436f, 0.002298128f);
		character = Obj("Craft", null, typeof(Craft), typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider));
		character.transform.position = new Vector3(-1.5f, 0, 1.5f);
		Obj("Body", character.transform, typeof(SkinnedMeshRenderer));

		Transform prefabs = Inactive("Prefabs", null).transform;
		GameObject puerta = Obj("puerta", prefabs, typeof(Animator), typeof(Door));
		Obj("Hoja", Obj("Marco", puerta.transform).transform, typeof(Puerta), typeof(BoxCollider), typeof(BoxCollider));
		Obj("Panel", puerta.transform, typeof(MeshRenderer));
		GameObject moneda = Obj("Moneda", prefabs, typeof(Coins), typeof(MeshRenderer), typeof(BoxCollider), typeof(Animator));
		moneda.GetComponent<BoxCollider>().isTrigger = true;
		Obj("Particles", moneda.transform, typeof(ParticleSystem));
		GameObject pause = Obj("UIPause", prefabs, typeof(RectTransform));
		Buttons(pause.transform, 1, 2, 3, 4);
		GameObject fin = Obj("UIFin", prefabs, typeof(RectTransform), typeof(Marcador));
		Buttons(fin.transform, 2);
		Label("Title", fin.transform, "Level Complete!");
		Buttons(fin.transform, 3, 4);
		Label("Text", fin.transform);
		Obj("Badge", fin.transform);

		GameObject canvas = Obj("UICanvas", null, typeof(RectTransform));
		Transform hud = Inactive("HUD", canvas.transform).transform;
		Joystick(hud, "JoystickLeft", 200);
		Joystick(hud, "JoystickRight", 1720);
		Label("Padlocks", hud);
		Buttons(Obj("ButtonsLeft", hud).transform, 10, 11);
		Buttons(Obj("ButtonsRight", hud).transform, 10, 11);
		Text clock = Label("Clock", hud);
		clock.gameObject.AddComponent<Tiempo>();
		Obj("Arrow", clock.transform);
		Transform intro = Obj("Intro", canvas.transform, typeof(Intro)).transform;
		Obj("Background", intro);
		Label("Title", intro, "Ready?");
		Label("Briefing", intro);
		Buttons(intro, -1);

		var fields = new System.Collections.Generic.Dictionary<string, object> {
			["fx"] = Enumerable.Range(0, 8).Select(i => Clip("fx" + i)).ToArray(),
			["piso"] = Obj("Floor", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
			["padre"] = Obj("Maze", null).transform,
			["craft"] = character.GetComponent<Craft>(),
			["tiempo"] = clock.GetComponent<Tiempo>(),
			["pared"] = Obj("pared", prefabs, typeof(MeshRenderer)),
			["puerta"] = puerta, ["moneda"] = moneda, ["UIPause"] = pause, ["UIFin"] = fin, ["UICanvas"] = canvas,
		};
		if (zombie) {
			GameObject z = Obj("Zombie", prefabs, typeof(Zombie), typeof(Rigidbody), typeof(Animator), typeof(CapsuleCollider));
			z.GetComponent<CapsuleCollider>().enabled = false;
			z.GetComponent<Zombie>().skin = Enumerable.Range(0, 9).Select(i => Resources.Load<Texture>("zombie" + i)).ToArray();
			Obj("Body", z.transform, typeof(SkinnedMeshRenderer));
			fields["Zombie"] = z;
		}
		foreach (var f in fields) cam.GetType().GetField(f.Key).SetValue(cam, f.Value);
	}

	// A joystick at screen point (x, 150) with its knob (Bolita) resting on it.
	static void Joystick(Transform hud, string name, float x) {
		GameObject j = Obj(name, hud, typeof(RectTransform));
		j.transform.position = new Vector3(x, 150, 0);
		Obj("Bolita", j.transform, typeof(RectTransform), typeof(Bolita));
	}
}
