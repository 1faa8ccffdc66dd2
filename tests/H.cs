using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the objects a script looks up and plays the pointer: on the camera of Scene, the
/// world point (x, y) is the screen point (320 + 100x, 480 + 100y).</summary>
static class H
{
	/// <summary>An empty scene at this level with a camera; shared state and service logs cleared.</summary>
	public static void Scene(int level)
	{
		Host.Reset();
		Host.Scenes = Program.Scenes;
		Host.loadedLevel = level;
		GameManager.Instance = new GameManager();
		ConsoliAds.Instance.shownSlots.Clear();
		Soomla.Store.StoreInventory.refused.Clear();
		GameObject camera = Obj("tk2dCamera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
	}

	public static GameObject Obj(string name, params System.Type[] types) { return new GameObject(name, types); }

	public static GameObject[] Make(System.Type type, params string[] names)
	{
		GameObject[] made = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) made[i] = type == null ? Obj(names[i]) : Obj(names[i], type);
		return made;
	}

	public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>The script on an object of its name, each GameObject field wired to an object of the field's name, as a scene wires them.</summary>
	public static T Script<T>() where T : MonoBehaviour
	{
		T script = Obj(typeof(T).Name).AddComponent<T>();
		foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Obj(field.Name));
		return script;
	}

	public static GameObject At(this GameObject go, float x, float y) { go.transform.position = new Vector2(x, y); return go; }

	public static GameObject Under(this GameObject go, GameObject parent) { go.transform.SetParent(parent.transform); return go; }

	public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }

	/// <summary>A selection button: the tag is the item's number.</summary>
	public static GameObject Button(string tag)
	{
		GameObject button = Obj("Button" + tag, typeof(SpriteRenderer), typeof(BoxCollider), typeof(tk2dButton));
		button.tag = tag;
		return button;
	}

	public static void Pointer(float x, float y) { Host.mousePosition = new Vector3(320 + 100 * x, 480 + 100 * y, 0); }

	public static void Press(float x, float y)
	{
		Pointer(x, y);
		Host.mouseButton = true;
		Host.Step();
	}

	public static void Release()
	{
		Host.mouseButton = false;
		Host.Step();
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.02f, "expected " + expected + ", got " + actual);
	}

	public static int LastAd() { return ConsoliAds.Instance.shownSlots[ConsoliAds.Instance.shownSlots.Count - 1]; }

	public static bool Playing(string name) { return GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying; }

	public static bool Sounding(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }

	public static bool AnyPlaying(params string[] names)
	{
		foreach (string name in names) if (Playing(name)) return true;
		return false;
	}

	public static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite.name; }
}
