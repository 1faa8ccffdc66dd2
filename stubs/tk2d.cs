// Replacement for the 2D Toolkit plug-in's sprite, animator and button, written from the game's
// calls (not the plug-in's code). A button's click-to-message wiring lives in scenes: a host or
// test sends the button's message with the button object, as the button would.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing { get; private set; }

	public void Play() { Playing = true; }
}

public class tk2dButton : MonoBehaviour { }
