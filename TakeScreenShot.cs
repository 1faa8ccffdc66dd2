/*
 * Captures the tk2dCamera view by rendering it into a temporary RenderTexture and reading the
 * pixels into a Texture2D. The result is shown on the "screenshot" sprite, and a second sprite
 * from the same texture is stored in GameManager. Start must run first, because ScreenShot uses
 * the camera it looks up.
 */
using UnityEngine;
using System.Collections;
using System;

public class TakeScreenShot : MonoBehaviour {

	private Camera _camera;
    private Texture2D _screenShot;
	// Use this for initialization
	void Start () {
	
		_camera = GameObject.Find ("tk2dCamera").GetComponent<Camera>();
	}
	IEnumerator ScreenShot()
	{
		GameManager.Instance.imgName = Application.loadedLevelName + "1";
		// Waiting for the end of the frame lets that frame's rendering finish before the capture.
		yield return new WaitForEndOfFrame();
		RenderTexture rt = new RenderTexture(Screen.width,Screen.height,24);
		_camera.targetTexture=rt;
		_screenShot=new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		
		_camera.Render();
		// ReadPixels copies from the active render texture, so rt is made active first, and both
		// targets are cleared before rt is destroyed.
		RenderTexture.active=rt;
		_screenShot.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		_screenShot.Apply();
		_camera.targetTexture=null;
		RenderTexture.active=null;
		Destroy(rt);
		string filename=ScreenShotName(Screen.width,Screen.height);
		Debug.Log(string.Format("Took screenshot to: {0}",filename));
        
		Sprite tempSprite= Sprite.Create(_screenShot , new Rect(0.0f,0.0f,Screen.width,Screen.height),new Vector2(0.0f,0.0f));
		GameManager.Instance.tempSprite=Sprite.Create(_screenShot , new Rect(0.0f,0.0f,Screen.width,Screen.height),new Vector2(0.0f,0.0f));
		
		GameObject.Find ("screenshot").GetComponent<SpriteRenderer> ().sprite = tempSprite;
	}
	
	
	
	public static string ScreenShotName(int width,int height)
	{
		
		// Builds a path under the data folder from the size and the local time, for example
		// screen_1920x1080_ followed by the time stamp.
		return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",Application.dataPath,width,height,System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
}
