// Stands in for Unity's player services (not Unity's code): the application, screen, input, GUI,
// PlayerPrefs, Resources and the log. The host (Host.cs) sets the pointer, keys, tilt and platform.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static string loadedLevelName { get { return Host.Scenes[Host.loadedLevel]; } }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static string dataPath { get { return Path.Combine(Environment.CurrentDirectory, "Assets"); } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			Host.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			Debug.Log("Quit");
			Host.QuitCalled = true;
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static ScreenOrientation orientation;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static Vector3 acceleration { get { return Host.acceleration; } }

		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class GUI
	{
		/// <summary>True on the frame the left button goes down inside the rect (y from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			return Host.mouseDown && position.Contains(new Vector2(Host.mousePosition.x, Screen.height - Host.mousePosition.y));
		}

		public static void Box(Rect position, string text) { }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder from run to run.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		static PlayerPrefs()
		{
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] pair = line.Split('\t');
				if (pair.Length == 2) prefs[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return HasKey(key) ? prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in prefs) lines.Add(pair.Key + "\t" + pair.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	/// <summary>The art is missing: each load is a blank placeholder named after its path.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			T asset = new T();
			asset.name = path;
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { Space, Escape }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum ScreenOrientation { Portrait, LandscapeLeft }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static int requested = -1;

		/// <summary>The scene's objects go and the host builds the new one at the end of the frame.</summary>
		public static void LoadScene(int index) { requested = index; }

		public static void LoadScene(string name)
		{
			int index = Array.IndexOf(Host.Scenes, name);
			if (index < 0) Debug.Log("Scene '" + name + "' is not in the build");
			else requested = index;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}
}
