/*
 * Runs a ten-shape naming round, using the static count as the index into shape, name and
 * SoundsList. Start launches SetScene, which runs ShowShape to bring in the current shape and then
 * start the repeating wait prompt. ShapeClickTouchDown, which Tutorial calls for shape 0, stops
 * those coroutines and chains ShowName into MoveShapeAfterClick. That method advances count and
 * loads level 4. After the tenth shape it instead shows the selection view with its animated
 * buttons and ad dialog, or on every second round loads level 7.
 */
using UnityEngine;
using System.Collections;

public class GamePlayShape : MonoBehaviour {	
	/// <summary>
	/// Current shape index, 0 to 9. It is static so it survives loading level 4 again, and it
	/// returns to 0 after shape 9 or when leaving the scene.
	/// </summary>
	private static int count;
	/// <summary>
	/// Completed ten-shape rounds; the second one resets it and loads level 7 instead of showing
	/// the selection view.
	/// </summary>
	private static int giftCount;
	public GameObject[] shape;
	public GameObject[] name;
	public GameObject Mycamera;
	public GameObject Myhand;
	public GameObject BtnHome;
	/// <summary>
	/// Needs at least four entries, since Update picks index 0 to 3.
	/// </summary>
	public GameObject[] MyparticalList;
	public GameObject[] SelectionPages;
	public GameObject backBtn;
	public GameObject[] p;
	public GameObject NextBtn;
	/// <summary>
	/// Needs at least four entries, since Scene1EffectPart2 rescales S[1] to S[3].
	/// </summary>
	public GameObject[] S;
	Vector3 MyparticalPoint;
	private bool sceneComplete;
	private static bool soundCheck=true;
	public GameObject[] SoundsList;
	public GameObject Lock;

	public GameObject GiftBoxMEssage;

	/// <summary>
	/// Sketch child of the shape last reacted to; Update hides it.
	/// </summary>
	private GameObject sk;

	public GameObject AdsDialog,PLock;

	private void onFinal()
	{
		GameObject.Find("sm"+Random.Range(1,4)).GetComponent<AudioSource>().Play();
	}

	// Use this for initialization
	private int countForHomeBtn;
	void Start () 
	{
		// Only shape 0 plays the htp audio, delayed 6 seconds.
		if(count==0)
		{
			GameObject.Find("htp").GetComponent<AudioSource>().PlayDelayed(6);
		}
		
		if(GameManager.Instance.gameSoundCheck)
		{
			GameObject.Find("BgSound").GetComponent<AudioSource>().Play();
		}
		else
		{
			GameObject.Find("BgSound").GetComponent<AudioSource>().Stop();
		}	
		
		StartCoroutine(SetScene());
	}

	// Update is called once per frame
	void Update() 
	{ 
		if(Input.GetMouseButtonDown(0))
		{
			GameObject.Find("particalPoint").transform.position=getPostion();
			int x=Random.Range(0,4);
			MyparticalList[x].transform.position=getPostion();
			// Keeps the touch's x and y but zeroes local z, so the effect sits in its parent's
			// plane.
			MyparticalList[x].transform.localPosition=new Vector3(MyparticalList[x].transform.localPosition.x,MyparticalList[x].transform.localPosition.y,0);
			MyparticalList[x].GetComponent<ParticleSystem>().Play();	
		}
		// While the sketch stays active, a new hideSketch starts every frame; the first to finish
		// its 1-second wait hides it.
		if(sk!=null && sk.activeSelf)
		{
			StartCoroutine(hideSketch());
		}
	}
	
	IEnumerator hideSketch()
	{
		if(sk.activeSelf)
		{
			yield return new WaitForSeconds(1);
			sk.SetActive(false);
		}
	}
	Vector3 getPostion()
	{
		MyparticalPoint=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		return MyparticalPoint;
	}
	
	IEnumerator SetScene()
	{
		// StartCoroutine returns at ShowShape's first yield, so the home button comes back half a
		// second in while ShowShape keeps running.
		BtnHome.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(ShowShape());

		BtnHome.SetActive(true);
		yield break;
	}
	IEnumerator ShowShape()
	{
		// Counts 1, 3, 5 and 7 raise the camera to y=10 and place the shape at a fixed spot
		// without spinning. Other counts start at (-2.5,-2.5), spin (except 6), slide to the
		// origin after 6 seconds and stop spinning.
		if(count==1||count==3||count==5||count==7)
		{
			Mycamera.transform.localPosition=new Vector3(0,10,-10);
			switch(count)
			{
			case 1:
				shape[count].transform.localPosition=new Vector2(-4f,2.8f);
				break;
			case 3:
				shape[count].transform.localPosition=new Vector2(-4f,2.8f);
				break;
			case 5:
				shape[count].transform.localPosition=new Vector2(-2.31f,-2.25f);
				break;
			case 7:
				shape[count].transform.localPosition=new Vector2(-4f,4.8f);
				break;
			}
			yield return new WaitForSeconds(2.5f);
			yield return new WaitForSeconds(3.5f);
		}
		else
		{
			Mycamera.transform.localPosition=new Vector3(0,0,-10);
			shape[count].transform.localPosition=new Vector2(-2.5f,-2.5f);
			yield return new WaitForSeconds(2.5f);
			if(count!=6)
			{
				Rotate();
			}
			yield return new WaitForSeconds(3.5f);
			iTween.MoveTo(shape[count],iTween.Hash("x",0,"y",0,"time",1f,"easeType",iTween.EaseType.linear));
			yield return new WaitForSeconds(1);
			StopRotation();		
		}
		// Shape 0's button stays off because Tutorial runs its tap reaction instead.
		if(count!=0)
		{
			shape[count].GetComponent<tk2dButton>().enabled=true;	
		}
		// The name of the shape on screen is centred.
		name[count].transform.localPosition=new Vector2(0f,0f);
		StartCoroutine(wait());
		if(count==0)
		{
			StartCoroutine(Tutorial());
		}
		GameObject.Find("ShowNameSound").GetComponent<AudioSource>().Play();
		// Both firework emitters pulse for 0.5 seconds.
		GameObject.Find("Fireworks").GetComponent<ParticleEmitter>().emit=true;
		GameObject.Find("FireworksForNight").GetComponent<ParticleEmitter>().emit=true;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("Fireworks").GetComponent<ParticleEmitter>().emit=false;
		GameObject.Find("FireworksForNight").GetComponent<ParticleEmitter>().emit=false;
	}

	/// <summary>
	/// Idle prompt that repeats every 22.5 seconds until stopped. It plays a Wait1–Wait3 sound and,
	/// for counts other than 1, 3, 5 and 7, spins the shape for 10 seconds. It then plays another
	/// sound and, 2.5 seconds later, calls iTween.Stop on the shape.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(10);
		GameObject.Find("Wait"+Random.Range(1,4)).GetComponent<AudioSource>().Play();
		if(count!=1 && count!=3 && count!=7 && count!=5)
		{
			Rotate();
		}
		yield return new WaitForSeconds(10);
		StopRotation();
		GameObject.Find("Wait"+Random.Range(1,4)).GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2.5f);
		iTween.Stop(shape[count]);
		StartCoroutine(wait());
	}

	IEnumerator Tutorial()
	{
		yield return new WaitForSeconds(2.5f);
		// The hand animates; a second later the tap reaction starts and the hand is parked at
		// (-7,-2).
		Myhand.GetComponent<tk2dSpriteAnimator>().Play();
		yield return new WaitForSeconds(1f);
		StartCoroutine(ShapeClickTouchDown());
		Myhand.transform.position=new Vector2(-7f,-2);
	}

	IEnumerator ShapeClickTouchDown()
	{
		SoundsList[count].GetComponent<AudioSource>().Play();
		shape[count].GetComponent<tk2dButton>().enabled=false;
		// Each shape's children must be ordered eyes, small mouth, tongue, smile, sketch, because
		// they are fetched by index 0 to 4.
		GameObject eyes=shape[count].transform.GetChild(0).transform.gameObject;
		GameObject mouthSmall=shape[count].transform.GetChild(1).transform.gameObject;
		GameObject Tung=shape[count].transform.GetChild(2).transform.gameObject;
		GameObject smile=shape[count].transform.GetChild(3).transform.gameObject;
		GameObject sketch=shape[count].transform.GetChild(4).transform.gameObject;
		sk=sketch;
		smile.SetActive(false);
		Tung.SetActive(true);
		sketch.SetActive(true);
		// Ends ShowShape, wait and Tutorial so the idle prompt no longer spins the shape; ShowName
		// starts after this call and so keeps running.
		StopAllCoroutines();
		StartCoroutine(ShowName());
		yield return new WaitForSeconds(0.5f);
		sketch.SetActive(false);
		GameObject.Find("Fireworks").GetComponent<ParticleEmitter>().emit=true;
		GameObject.Find("FireworksForNight").GetComponent<ParticleEmitter>().emit=true;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("Fireworks").GetComponent<ParticleEmitter>().emit=false;
		GameObject.Find("FireworksForNight").GetComponent<ParticleEmitter>().emit=false;
	}

	IEnumerator ShowName()
	{
		// Pulses the name between its scale and 1.1 every 0.5 seconds; for shape 0 the hand and
		// shape sound replay.
		iTween.ScaleTo(name[count],iTween.Hash("x",1.1,"y",1.1,"time",0.5f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		yield return new WaitForSeconds(1f);
		if(count==0)
		{
			yield return new WaitForSeconds(2f);
			Myhand.GetComponent<tk2dSpriteAnimator>().Play();
			yield return new WaitForSeconds(0.5f);
			SoundsList[count].GetComponent<AudioSource>().Play();
			Myhand.transform.position=new Vector2(-7f,-2);	
		}
		GameObject.Find("StarsOnName").GetComponent<ParticleSystem>().Play();
		GameObject.Find("StarsOnNameForNight").GetComponent<ParticleSystem>().Play();
		StartCoroutine(MoveShapeAfterClick());
	}

	IEnumerator MoveShapeAfterClick()
	{
		yield return new WaitForSeconds(1.5f);
		// Restores the small mouth and hides the tongue shown at the tap.
		GameObject mouthSmall=shape[count].transform.GetChild(1).transform.gameObject;
		GameObject Tung=shape[count].transform.GetChild(2).transform.gameObject;
		mouthSmall.SetActive(true);
		Tung.SetActive(false);
		// Of the raised-camera shapes, only 3 spins here and 7 plays the splash after 2 more
		// seconds.
		if(count==1||count==3||count==5||count==7)
		{
			switch(count)
			{
			case 1:
				break;
			case 3:
				StarRotate();
				break;
			case 5:
				break;
			case 7:
				yield return new WaitForSeconds(2);
				GameObject.Find("CFX2_Splash_Drops").GetComponent<ParticleSystem>().Play();
				break;
			}
		}
		yield return new WaitForSeconds(3.5f);
		// After shape 9, count reaches 10, returns to 0 and giftCount rises. A giftCount of 1
		// shows the selection view, while 2 resets it and loads level 7. Any smaller count loads
		// level 4 for the next shape.
		count++;
		if(count==10)
		{
			yield return new WaitForSeconds(1f);
			sceneComplete=true;
			count=0;
			giftCount++;
			if(giftCount!=2)
			{
				Mycamera.transform.localPosition=new Vector3(20.48f,0,-10);
				GameObject.Find("sm"+Random.Range(1,4)).GetComponent<AudioSource>().Play();
				StartCoroutine(SetSelectionView());
			}
			else
			{
				giftCount=0;
				Application.LoadLevel(7);
			}
		}
		else
		{
			Application.LoadLevel(4);
		}
	}

	void Rotate()
	{
		shape[count].transform.Rotate(new Vector3(0f,0f,5f));
		// A target of -1500000 degrees at 75 degrees per second takes 20000 seconds, so in
		// practice the shape keeps turning.
		iTween.RotateTo(shape[count],iTween.Hash("z",-1500000f,"speed",75f,	"easeType",iTween.EaseType.linear));
	}
	
	void StopRotation()
	{
		// Turns the shape back to z=0 at the same 75 degrees per second.
		iTween.RotateTo(shape[count],iTween.Hash("z",0f,"speed",75f,"easeType",iTween.EaseType.linear));
	}

	void ShakeScene()
	{
		iTween.ShakePosition(this.gameObject,iTween.Hash("x",0.1f,"time",0.8));
	}

	void StarRotate()
	{
		shape[count].transform.Rotate(new Vector3(0f,0f,5f));
		// Same long spin, at 500 degrees per second, which takes 3000 seconds.
		iTween.RotateTo(shape[count],iTween.Hash("z",-1500000f,"speed",500f,"easeType",iTween.EaseType.linear));
	}
	
	void GotoSelectionScene(GameObject obj)
	{
		// Resets both counters so the next visit starts at shape 0 with the tutorial.
		giftCount=0;
		count=0;
		Application.LoadLevel(2);
	}
	
	IEnumerator SetSelectionView()
	{
		GameObject.Find("SelectionDialogSound1").GetComponent<AudioSource>().PlayDelayed(1);
		// Picks one of three reveals. Case 1 only fires the firework once per page, 0.5 seconds
		// apart. Cases 2 and 3 hide every page, then show each in turn from scale 0.7 or 0 and
		// tween it to 0.4 over 1.5 seconds.
		switch(Random.Range(1,4))  
		{
		case 1:
			for(int i=0;i<SelectionPages.Length;i++) //fireworks...
			{
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=true;
				yield return new WaitForSeconds(0.5f);
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=false;
			}
			break;
		case 2:
			GameObject.Find("SelectionPages").transform.localPosition=new Vector3(0f,0f,0f);
			for(int i=0;i<SelectionPages.Length;i++)
			{
				SelectionPages[i].SetActive(false);
			}
			for(int i=0;i<SelectionPages.Length;i++)
			{
				SelectionPages[i].SetActive(true);
				iTween.ScaleTo(SelectionPages[i],iTween.Hash("x",0.7f,"y",0.7f,"z",1,"time",0));
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=true;
				yield return new WaitForSeconds(0.5f);
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=false;
				iTween.ScaleTo(SelectionPages[i],iTween.Hash("x",0.4f,"y",0.4f,"z",1,"time",1.5f));
			}
			break;
		case 3:
			GameObject.Find("SelectionPages").transform.localPosition=new Vector3(0f,0f,0f);
			for(int i=0;i<SelectionPages.Length;i++)
			{
				SelectionPages[i].SetActive(false);
			}
			for(int i=0;i<SelectionPages.Length;i++) //fireworks and grow up...
			{
				SelectionPages[i].SetActive(true);
				iTween.ScaleTo(SelectionPages[i],iTween.Hash("x",0f,"y",0f,"z",1f,"time",0));
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=true;
				yield return new WaitForSeconds(0.5f);
				GameObject.Find("FireworkforSelection").GetComponent<ParticleEmitter>().emit=false;
				iTween.ScaleTo(SelectionPages[i],iTween.Hash("x",0.4f,"y",0.4f,"z",1,"time",1.5f));
			}
			break;
		}
		GameObject.Find("SelectionDialogSound2").GetComponent<AudioSource>().PlayDelayed(0);
		// These three run side by side; 2 seconds later the ad dialog opens with one random child
		// shown.
		StartCoroutine(backButtonShow());
		StartCoroutine(NexuButtonShow());
		StartCoroutine(ShowGiftBoxMessage());
		yield return new WaitForSeconds(2f);
		AdsDialog.SetActive(true);
		AdsDialog.transform.GetChild(Random.Range(0,AdsDialog.transform.childCount)).transform.gameObject.SetActive(true);
		yield break;
	}
	
	IEnumerator backButtonShow()
	{
		backBtn.SetActive(true);
		for(int i=0;i<p.Length;i++)
		{
			p[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
			// Scene2Effect loops by itself, so it is started once, with the first entry.
			if(i==0)
				StartCoroutine(Scene2Effect());
		}
		yield break;
	}
	
	IEnumerator NexuButtonShow()
	{
		// A missing level3lock key reads as true, so the lock shows unless the key was saved as
		// false.
		if(!PlayerPrefsX.GetBool("level3lock",true))
		{
			Lock.SetActive(false);
		}
		else
		{
			Lock.SetActive(true);
		}
		NextBtn.SetActive(true);
		int i=0;
		while(i<S.Length)
		{
			S[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
			// The pencil pulse begins once the first entry is shown.
			if(i==0)
				StartCoroutine(Scene1EffectPart2());
			i++;
		}
		yield break;
	}
	
	IEnumerator Scene1EffectPart2()
	{
		// Makes each of S[1] to S[3] the tallest in turn at 1.35, with the others at 1.2 and 1.1,
		// holding 2.5, 2.5 and then 2 seconds. It resets all three to scale 1 between steps and
		// then repeats.
		S[1].transform.localScale=new Vector3(1f,1.35f,1f);
		S[2].transform.localScale=new Vector3(1f,1.2f,1f);
		S[3].transform.localScale=new Vector3(1f,1.1f,1f);
		yield return new WaitForSeconds(2.5f);
		ResetPencils();
		S[1].transform.localScale=new Vector3(1f,1.1f,1f);
		S[2].transform.localScale=new Vector3(1f,1.35f,1f);
		S[3].transform.localScale=new Vector3(1f,1.2f,1f);
		yield return new WaitForSeconds(2.5f);
		ResetPencils();
		S[1].transform.localScale=new Vector3(1f,1.1f,1f);
		S[2].transform.localScale=new Vector3(1f,1.2f,1f);
		S[3].transform.localScale=new Vector3(1f,1.35f,1f);
		yield return new WaitForSeconds(2f);
		ResetPencils();
		StartCoroutine(Scene1EffectPart2());
	}
	
	void ResetPencils()
	{
		S[1].transform.localScale=new Vector3(1f,1f,1f);
		S[2].transform.localScale=new Vector3(1f,1f,1f);
		S[3].transform.localScale=new Vector3(1f,1f,1f);
	}
	
	IEnumerator Scene2Effect()
	{
		int i=0;
		while(i<p.Length)
		{
			p[i].SetActive(true);
			// Each entry swings to -15 degrees and back at 30 degrees per second. After all are
			// shown, one random entry is hidden, and the next pass shows it again.
			iTween.RotateTo(p[i],iTween.Hash("z",-15f,"speed",30f,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			yield return new WaitForSeconds(1);
			i++;
		}
		yield return new WaitForSeconds(1f);
		p[Random.Range(0,p.Length)].SetActive(false);
		StartCoroutine(Scene2Effect());
	}
	
	IEnumerator PlayAgain()
	{
		// Restarts the round at shape 0 after 5 seconds.
		yield return new WaitForSeconds(5);
		count=0;
		Application.LoadLevel(4);
	}

	IEnumerator NextGamePlay()
	{
		yield return new WaitForSeconds(5);
		giftCount=0;
		// Uses the same level3lock rule as the lock icon: level 5 when the key is saved as false,
		// level 2 otherwise.
		if(!PlayerPrefsX.GetBool("level3lock",true))
		{
		Application.LoadLevel(5);
		}
		else
		{
		Application.LoadLevel(2);
		}
	}
	
	void ClickOnColorName()
	{
		if(SoundsList[count].GetComponent<AudioSource>()!=null)
		{
			SoundsList[count].GetComponent<AudioSource>().Play();
		}
	}
	IEnumerator ShowGiftBoxMessage()
	{
		yield return new WaitForSeconds(1);
		GameObject.Find("playagain").GetComponent<AudioSource>().Play();
		GiftBoxMEssage.SetActive(true);
	}

	void callMoreFunColouring()
	{
		AdsDialog.SetActive(false);
		// Parent gate. Without ParentModeOn, this object and the method's own name are stored in
		// GameManager and PLock is shown. With it on, the callback is cleared and ParentModeOn is
		// set back to false, so the next request asks again before the store page opens.
		if(!GameManager.Instance.ParentModeOn)
		{
			GameManager.Instance.targetObject=gameObject;
			GameManager.Instance.callBack="callMoreFunColouring";
			PLock.SetActive(true);
		}
		else
		{
			GameManager.Instance.callBack=string.Empty;
			GameManager.Instance.ParentModeOn=false;
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravetix.kidscoloringbook");
		}
	}

	void callMoreFunkidsRhymes()
	{
		AdsDialog.SetActive(false);
		// Same parent gate, with this method's name as the callback.
		if(!GameManager.Instance.ParentModeOn)
		{
			GameManager.Instance.targetObject=gameObject;
			GameManager.Instance.callBack="callMoreFunkidsRhymes";
			PLock.SetActive(true);
		}
		else
		{
			GameManager.Instance.callBack=string.Empty;
			GameManager.Instance.ParentModeOn=false;
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravetix.kidsrhymes");
		}
	}

	void callMoreFunSeason()
	{
		AdsDialog.SetActive(false);
		// Same parent gate, with this method's name as the callback.
		if(!GameManager.Instance.ParentModeOn)
		{
			GameManager.Instance.targetObject=gameObject;
			GameManager.Instance.callBack="callMoreFunSeason";
			PLock.SetActive(true);
		}
		else
		{
			GameManager.Instance.callBack=string.Empty;
			GameManager.Instance.ParentModeOn=false;
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravetix.kidslearningseason");
		}
	}

	IEnumerator closeADs()
	{
		AdsDialog.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		yield break;
	}
}
