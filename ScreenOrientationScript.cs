/*
 * Reapplies screenOrientation every frame, so the screen keeps that orientation.
 */
using UnityEngine;

public class ScreenOrientationScript : MonoBehaviour {

	public ScreenOrientation screenOrientation;
	void Start () {
	
	}
	void Update ()
	{
		Screen.orientation=screenOrientation;
	}
}
