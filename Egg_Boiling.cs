/*
 * Runs the egg-dyeing step. Start looks up the object named Stick and asks the ad singleton for ad
 * 2. Picking a swatch bursts a particle at the touch point, then lowers and raises the stick with
 * iTween. While the stick is down, the egg sprite takes the color chosen by the swatch's numeric
 * tag, and that color is copied into GameManager before the next button appears.
 */
using UnityEngine;
using System.Collections;

public class Egg_Boiling : MonoBehaviour 
{
	private Vector3 MyparticalPoint;
	private GameObject Par;
	public GameObject Btn_Color,Btn_Next,Egg,Color_Selection;
	private GameObject Stick;

	// Use this for initialization
	void Start () 
	{
		Stick=GameObject.Find("Stick");

		ConsoliAds.Instance.ShowAd(2);
	}

	/// <summary>
	/// Opens the picker first and hides the color button 0.1 seconds later; Close_ColorSelection
	/// undoes both.
	/// </summary>
	IEnumerator Btn_Color_Click()
	{
		Color_Selection.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Btn_Color.SetActive(false);
	}

	IEnumerator Select_Color(GameObject gm)
	{
		// Integer Random.Range excludes its upper bound, so this finds one of P1 to P4.
		Par=GameObject.Find("P"+Random.Range(1,5));
		Par.transform.position=getPostion();
		Par.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.2f);
		Color_Selection.SetActive(false);
		iTween.MoveTo(Stick,iTween.Hash("y",0,"time",2,"easeType",iTween.EaseType.linear));
		// The 3-second wait outlasts the 2-second dip, so the color changes while the stick is
		// down. The swatch's tag must parse as an integer, or int.Parse throws.
		yield return new WaitForSeconds(3f);
		Set_Egg_Color(int.Parse(gm.tag));
		iTween.MoveTo(Stick,iTween.Hash("y",5,"time",2,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(2f);
		Btn_Next.SetActive(true);
		GameObject.Find("Stars").GetComponent<ParticleSystem>().Play();
		yield break;
	}

	void Set_Egg_Color(int i)
	{
		// Tags 1 to 12 each pick an RGB triple given in 0–255 and divided by 255f (237/255f ≈
		// 0.93). Any other value leaves the sprite unchanged, yet its color is still copied into
		// GameManager.
		switch(i)
		{
		case 1:
			Egg.GetComponent<SpriteRenderer>().color=new Color(237/255f,199/255f,135/255f);
			break;
		case 2:
			Egg.GetComponent<SpriteRenderer>().color=new Color(33/255f,19/255f,7/255f);
			break;
		case 3:
			Egg.GetComponent<SpriteRenderer>().color=new Color(0/255f,56/255f,168/255f);
			break;
		case 4:
			Egg.GetComponent<SpriteRenderer>().color=new Color(86/255f,170/255f,28/255f);
			break;
		case 5:
			Egg.GetComponent<SpriteRenderer>().color=new Color(137/255f,79/255f,191/255f);
			break;
		case 6:
			Egg.GetComponent<SpriteRenderer>().color=new Color(214/255f,2/255f,112/255f);
			break;
		case 7:
			Egg.GetComponent<SpriteRenderer>().color=new Color(0/255f,153/255f,124/255f);
			break;
		case 8:
			Egg.GetComponent<SpriteRenderer>().color=new Color(249/255f,198/255f,20/255f);
			break;
		case 9:
			Egg.GetComponent<SpriteRenderer>().color=new Color(232/255f,17/255f,45/255f);
			break;
		case 10:
			Egg.GetComponent<SpriteRenderer>().color=new Color(81/255f,191/255f,226/255f);
			break;
		case 11:
			Egg.GetComponent<SpriteRenderer>().color=new Color(171/255f,113/255f,30/255f);
			break;
		case 12:
			Egg.GetComponent<SpriteRenderer>().color=new Color(255/255f,79/255f,0/255f);
			break;
		}
		GameManager.Instance.EggColor=Egg.GetComponent<SpriteRenderer>().color;
	}

	void Close_ColorSelection()
	{
		Color_Selection.SetActive(false);
		Btn_Color.SetActive(true);
	}

	void goto_EggSelection()
	{
		Application.LoadLevel("Egg_Selection");
	}

	void goto_EggPainting()
	{
		Application.LoadLevel("GamePlay_EggPainting");
	}
	
	Vector3 getPostion()
	{
		// z=10 places the converted touch point 10 units in front of the camera.
		MyparticalPoint=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		return MyparticalPoint;
	}
}
