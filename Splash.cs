/*
 * Splash sequence: the four lollipops move in with an elastic tween, each starting 0.2 s after the
 * one before, then the MainMenu scene loads.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	public GameObject Lolipop1;
    public GameObject Lolipop2;
    public GameObject Lolipop3;
    public GameObject Lolipop4;
	// Use this for initialization
	void Start () {
	
        StartCoroutine(SetScene());
	}
	
    IEnumerator SetScene()
    {
        iTween.MoveTo(Lolipop1,iTween.Hash("y",2,"time",1,"easeType",iTween.EaseType.easeInOutElastic));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(Lolipop2,iTween.Hash("y",1,"time",1,"easeType",iTween.EaseType.easeInOutElastic));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(Lolipop3,iTween.Hash("y",2.5,"time",1,"easeType",iTween.EaseType.easeInOutElastic));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(Lolipop4,iTween.Hash("y",2,"time",1,"easeType",iTween.EaseType.easeInOutElastic));
        // The last tween starts at 0.6 s and lasts 1 s, so this wait lets it finish before loading
        // at about 1.6 s.
        yield return new WaitForSeconds(1);
        Application.LoadLevel("MainMenu");
    }
}
