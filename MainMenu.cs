/*
 * Drives the main menu: a looping rabbit walk, a rating prompt every fifth time the menu loads,
 * and an Android back-key exit dialog. Menu buttons play a particle burst before changing scene or
 * opening a link. Dialogs slide in with iTween. ButtonOff moves the button group away and enables
 * a blocking backdrop, and ButtonOn restores both. The shared rateUsAppear flag and the local
 * dialogAppear keep the back key from opening a second dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
	GameObject Rabbit;
	public GameObject RattingDialog;
	public GameObject ExitDialog;
	public GameObject buttons;
	Vector3 BtnPos ;
	/// <summary>
	/// True from the back-key press until exitButtons or OnBggClick clears it.
	/// </summary>
	bool dialogAppear;
	// Use this for initialization
	void Start () 
	{
		GameObject.Find ("Btn_restore").SetActive (false);
		// The starting position is saved so ButtonOn can return the buttons after ButtonOff moves
		// them to (100, 100).
		BtnPos = buttons.transform.position;
		Rabbit= GameObject.Find ("Rabbit");

		StartCoroutine (Rabbit_Move ());

		//Rating Dialog Shows on every 5th Game Run
		int i = PlayerPrefs.GetInt (AppConstants.RATING_DIALOG, 0);
		i = i + 1;
		PlayerPrefs.SetInt (AppConstants.RATING_DIALOG, i);
		// Example: the fifth load stores 5, and 5 % 5 == 0, so the prompt opens after a 3 s wait;
		// loads 6 to 9 do not.
		if(i%5==0)
		{
			StartCoroutine (ShowRateUsDialog ());
		}
		ConsoliAds.Instance.ShowAd (0);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// On Android the back key reads as Escape. While the rating dialog is flagged
		// (rateUsAppear) or the exit dialog is up (dialogAppear), the back key is ignored.
		if(Application.platform==RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && !GameManager.Instance.rateUsAppear && !dialogAppear)
		{
			// Set before the coroutine starts, so holding the key over several frames opens the
			// dialog only once.
			dialogAppear=true;
			StartCoroutine(showExitDialog());

		}
	}
		

	IEnumerator showExitDialog()
	{
		ButtonOff ();
		iTween.MoveTo(GameObject.Find("exitDialog"),iTween.Hash("x",0f,"time",0.5f,"easeType",iTween.EaseType.easeInOutElastic));
		yield return new WaitForSeconds(1);	
	}

	
	IEnumerator exitButtons(GameObject obj)
	{
		dialogAppear = false;

		// Any button not named "yes" slides the dialog to x = 20 and restores the menu after 1.1
		// s, just after the 1 s tween ends.
		if(obj.transform.name=="yes")
			Application.Quit ();
		else
		{
			iTween.MoveTo(GameObject.Find("exitDialog"),iTween.Hash("x",20f,"time",1f,"easeType",iTween.EaseType.easeInOutElastic));
			yield return new WaitForSeconds(1.1f);
			ButtonOn();
		}
	}
	
	public IEnumerator ShowRateUsDialog()
	{
		yield return new WaitForSeconds(3);
		ButtonOff ();
		GameManager.Instance.rateUsAppear=true;
		// The dialog slides to x = 0 and z = 0 and keeps its own y.
		iTween.MoveTo (GameObject.Find ("RatingDialog"), iTween.Hash ("position", new Vector3 (0.0f, RattingDialog.transform.position.y, 0.0f), "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f,"oncompletetarget",gameObject));
		yield return new WaitForSeconds (0.5f);

	}
	
	IEnumerator Rabbit_Move()
	{
		Rabbit.transform.position=new Vector2(-1.8f,-2.5f);
		// Each pass snaps the rabbit to (-1.8, -2.5), walks it to x = 5 in 4 s, waits 5 s and
		// restarts itself, so the loop runs for the object's lifetime.
		iTween.MoveTo(Rabbit,iTween.Hash("x",5,"time",4,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(5);
		StartCoroutine(Rabbit_Move());
	}
			

	IEnumerator On_Play_Click(GameObject gm)
	{
		GameObject.Find("P1").transform.position=gm.transform.position;
		GameObject.Find("P2").transform.position=gm.transform.position;
		// Random.Range with int arguments excludes the upper bound, so this picks P1 or P2.
		GameObject.Find("P"+Random.Range(1,3)).GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1f);	
		Application.LoadLevel(2);
	}
		

	void ButtonOff()
	{
		// The group is moved out of view rather than disabled, and the backdrop "bgg" is shown and
		// made clickable.
		buttons.transform.position = new Vector2 (100, 100);
		GameObject.Find ("bgg").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("bgg").GetComponent<BoxCollider> ().enabled = true;
	}
	void ButtonOn()
	{
		buttons.transform.position = BtnPos;
		GameObject.Find ("bgg").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("bgg").GetComponent<BoxCollider> ().enabled = false;
		GameManager.Instance.rateUsAppear = false;
	}
	
	/// <summary>
	/// Hides both dialogs, whichever is showing, and restores the menu after their 1 s slide.
	/// </summary>
	IEnumerator OnBggClick()
	{
		GameManager.Instance.rateUsAppear=false;
		dialogAppear = false;
		iTween.MoveTo(ExitDialog,iTween.Hash("x",20f,"time",1f,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(RattingDialog,iTween.Hash("x",20f,"time",1f,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		ButtonOn();

	}
	public void rateUs()
	{
		StartCoroutine (OnBggClick ());
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}

	public void SendEmail()
	{
		StartCoroutine (OnBggClick ());
	}
	public IEnumerator MoreFun(GameObject gm)
	{
		GameObject.Find("P1").transform.position=gm.transform.position;
		GameObject.Find("P2").transform.position=gm.transform.position;
		GameObject.Find("P"+Random.Range(1,3)).GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1f);	
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());

	}
	
	public IEnumerator GotoStoreScene(GameObject gm)
	{
		GameObject.Find("P1").transform.position=gm.transform.position;
		GameObject.Find("P2").transform.position=gm.transform.position;
		GameObject.Find("P"+Random.Range(1,3)).GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1f);	
		// The current scene index is stored so the store's Goto_GamePlay can load it again.
		GameManager.Instance.sceneNo = Application.loadedLevel;
		Application.LoadLevel("Store_Scene");
	}

	void restore()
	{
		Soomla.Store.SoomlaStore.RestoreTransactions();
	}
}
