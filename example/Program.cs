/*
 * Main hands the host this program's scene list and builder, builds scene 0 itself, then steps
 * frames and prints where play ended. When a later load is requested, the host destroys the old
 * scene's objects and calls Build with the new index, so Build only creates objects. Preferences
 * are written to PlayerPrefs.txt after the run.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start. It does the Unity player's part: gives the scenes in build order, builds the splash
/// and the main menu with the objects their scripts look up, and runs the frame loop for the
/// seconds given (10 by default).
/// </summary>
public class Program
{
	public static readonly string[] Scenes = { "Splash", "MainMenu", "Egg_Selection", "Egg Boiling", "GamePlay_EggPainting",
		"GamePlay_StickerAndExpressions", "GamePlay_Set_Ribbons_Presents_background", "Store_Scene" };

	static void Main(string[] args)
	{
		// The invariant culture makes "2.5" mean two and a half seconds whatever the locale; at
		// the host's 0.02 s step, 10 seconds runs 500 frames.
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10;
		Host.Scenes = Scenes;
		Host.BuildScene = Build;
		// The host calls BuildScene only for loads requested during a frame, so the first scene is
		// built here.
		Build(0);
		Host.Run(seconds);
		PlayerPrefs.Save();
		Console.WriteLine("After " + seconds + " s: level " + Application.loadedLevel + " " + Application.loadedLevelName);
		if (GameObject.Find("Rabbit") != null)
			Console.WriteLine("Rabbit at " + GameObject.Find("Rabbit").transform.position + ", RatingDialog at " + GameObject.Find("RatingDialog").transform.position);
	}

	public static void Build(int level)
	{
		Console.WriteLine("Loading level " + level + " " + Scenes[level]);
		// Camera.main needs this tag, and at z -10 its forward ray reaches colliders placed at z
		// 0.
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		if (level == 0)
		{
			Splash splash = new GameObject("Splash").AddComponent<Splash>();
			splash.Lolipop1 = new GameObject("Lolipop1");
			splash.Lolipop2 = new GameObject("Lolipop2");
			splash.Lolipop3 = new GameObject("Lolipop3");
			splash.Lolipop4 = new GameObject("Lolipop4");
		}
		if (level == 1)
		{
			MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
			menu.buttons = new GameObject("Buttons");
			foreach (string name in new[] { "Btn_Play", "Btn_MoreFun", "Btn_Store", "Btn_restore" })
				new GameObject(name, typeof(BoxCollider)).transform.SetParent(menu.buttons.transform);
			menu.RattingDialog = new GameObject("RatingDialog");
			menu.ExitDialog = new GameObject("exitDialog");
			// x 20 is off screen: size 4.8 over 960 pixels gives 0.01 units a pixel, so 640 pixels
			// span x -3.2 to 3.2.
			menu.RattingDialog.transform.position = menu.ExitDialog.transform.position = new Vector2(20, 0);
			GameObject bgg = new GameObject("bgg", typeof(SpriteRenderer), typeof(BoxCollider));
			// Disabled, the collider is skipped by the raycast, so bgg does not take presses.
			bgg.GetComponent<Renderer>().enabled = bgg.GetComponent<BoxCollider>().enabled = false;
			new GameObject("Rabbit");
			new GameObject("P1", typeof(ParticleSystem));
			new GameObject("P2", typeof(ParticleSystem));
		}
	}
}
