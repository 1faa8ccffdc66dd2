using UnityEngine;

/// <summary>
/// State shared between scenes. No scene holds it, so it lives for the whole run.
/// </summary>
public class GameManager
{
	public static GameManager Instance = new GameManager();

	// White until an egg is dyed in Egg_Boiling.
	public Color EggColor = Color.white;
	// The snapshot that the next scene shows as its background.
	public Sprite tempSprite;
	public string imgName;
	// The level the store goes back to.
	public int sceneNo;
	public bool gameSoundCheck = true;
	public bool rateUsAppear;
	public bool touchDown;
	// True while nothing is touched.
	public bool istouchUp = true;
	// The parent gate: the target and handler to call back once a grown-up passes it.
	public bool ParentModeOn;
	public GameObject targetObject;
	public string callBack;
}
