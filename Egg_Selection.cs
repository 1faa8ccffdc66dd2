/*
 * Handles the egg choice screen. Start shows ad 1, and choosing an egg plays one of P1–P4 and
 * loads build index 3 one second later. A tapped duck plays its second child's particles and hops
 * down from 0.5 higher, with its collider off for 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Egg_Selection : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		ConsoliAds.Instance.ShowAd(1);
	}
	
	IEnumerator Select_Egg()
	{
		GameObject.Find("P"+Random.Range(1,5)).GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1);
		Application.LoadLevel(3);
	}

	void GotoMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}

	IEnumerator Duck_jump(GameObject gm)
	{
		gm.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
		
		gm.GetComponent<BoxCollider>().enabled=false;
		iTween.MoveFrom(gm,iTween.Hash("y",gm.transform.position.y+0.5,"easetype",iTween.EaseType.linear,"time",0.25f));
		
		yield return new WaitForSeconds(0.3f);

		gm.GetComponent<BoxCollider>().enabled=true;
		}
}
