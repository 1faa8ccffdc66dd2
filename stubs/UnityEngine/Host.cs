// The host's part of the Unity engine stand-in (not Unity's API): the scene, the frame loop, the
// pointer, keys and tilt, and what the player does with URLs, quitting and scene loading. A test
// or the start drives the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frame;
		internal static double time;
		public static float deltaTime = 0.02f;

		/// <summary>The scene names in build order, and what builds a scene when it loads.</summary>
		public static string[] Scenes = new string[0];
		public static Action<int> BuildScene;
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitCalled;

		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		static bool mouseWasHeld;
		static GameObject mouseTarget;

		/// <summary>An empty scene at time 0, with input, the screen size and PlayerPrefs cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			coroutines.Clear();
			doomed.Clear();
			frame = 0;
			time = 0;
			loadedLevel = 0;
			SceneManagement.SceneManager.requested = -1;
			BuildScene = null;
			platform = RuntimePlatform.LinuxPlayer;
			OpenedUrls.Clear();
			QuitCalled = false;
			mousePosition = acceleration = Vector3.zero;
			mouseButton = mouseWasHeld = false;
			mouseTarget = null;
			keys.Clear();
			Screen.width = 640;
			Screen.height = 960;
			PlayerPrefs.prefs.Clear();
		}

		/// <summary>Keeps the object out of the scene: not found, not updated, cloned by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			roots.Remove(go);
			go.prefab = true;
			return go;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / deltaTime); n > 0; n--) Step();
		}

		/// <summary>One frame: Start, pointer events, Update, coroutines, OnGUI, end-of-frame
		/// coroutines, deferred destroys, then a requested scene load.</summary>
		public static void Step()
		{
			frame++;
			time += deltaTime;
			mouseDown = mouseButton && !mouseWasHeld;
			mouseUp = !mouseButton && mouseWasHeld;
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>(null, false);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			MouseEvents();
			foreach (MonoBehaviour b in behaviours) if (b.started && Live(b)) Call(b, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour b in behaviours) if (b.started && Live(b)) Call(b, "OnGUI");
			RunCoroutines(true);
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			int level = SceneManagement.SceneManager.requested;
			if (level >= 0)
			{
				SceneManagement.SceneManager.requested = -1;
				foreach (GameObject go in roots.ToArray()) DestroyNow(go);
				loadedLevel = level;
				if (BuildScene != null) BuildScene(level);
			}
			mouseWasHeld = mouseButton;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		// The objects from go down (the whole scene when null), depth first, active ones only
		// unless all.
		internal static List<GameObject> Objects(GameObject go, bool all)
		{
			List<GameObject> list = new List<GameObject>();
			if (go == null) foreach (GameObject root in roots) Collect(root, all, list);
			else Collect(go, all, list);
			return list;
		}

		static void Collect(GameObject go, bool all, List<GameObject> list)
		{
			if (!all && !go.activeSelf) return;
			list.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, all, list);
		}

		internal static List<T> Components<T>(GameObject go, bool all)
		{
			List<T> list = new List<T>();
			foreach (GameObject o in Objects(go, all))
				foreach (Component c in o.components) if (c is T) list.Add((T)(object)c);
			return list;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour b, string message) { Invoke(b, message, null); }

		// Calls the method, whatever its access, on this behaviour if it has it; an IEnumerator
		// result runs as a coroutine.
		internal static bool Invoke(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.stopped = true;
			coroutines.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.stopped || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && (c.frame >= frame || time + 1e-6 < c.until)) continue;
				Advance(c);
			}
		}

		static void Advance(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Stop(c); return; }
			bool more = c.routine.MoveNext();
			if (c.stopped) return;
			if (!more) { Stop(c); return; }
			c.wait = c.routine.Current;
			c.frame = frame;
			WaitForSeconds seconds = c.wait as WaitForSeconds;
			c.until = time + (seconds == null ? 0 : seconds.seconds);
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (component != null && !(component is Transform))
			{
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour) ((MonoBehaviour)component).StopAllCoroutines();
			}
			o.destroyed = true;
		}

		// A copy with its components (fields copied) and children, in the scene.
		internal static GameObject Clone(GameObject original)
		{
			GameObject go = CloneTree(original);
			go.name = original.name + "(Clone)";
			go.transform.position = original.transform.position;
			return go;
		}

		static GameObject CloneTree(GameObject original)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.SetActive(original.activeSelf);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
				if (!(c is Transform)) go.components.Add(c.CloneFor(go));
			foreach (Transform child in original.transform.children)
			{
				GameObject copy = CloneTree(child.gameObject);
				copy.transform.SetParent(go.transform);
				copy.transform.localPosition = child.localPosition;
			}
			return go;
		}

		// As in Unity: OnMouseDown on the collider under the pointer, then OnMouseDrag each frame
		// while the button is held and OnMouseUp on release, while its collider stays enabled.
		static void MouseEvents()
		{
			if (mouseTarget != null && (!mouseTarget.activeInHierarchy || !mouseTarget.GetComponent<Collider>().enabled))
				mouseTarget = null;
			RaycastHit hit;
			if (mouseDown)
			{
				if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit))
				{
					mouseTarget = hit.collider.gameObject;
					mouseTarget.Send("OnMouseDown", null);
				}
			}
			else if (mouseTarget != null)
			{
				GameObject target = mouseTarget;
				if (mouseUp) mouseTarget = null;
				target.Send(mouseUp ? "OnMouseUp" : "OnMouseDrag", null);
			}
		}
	}
}
