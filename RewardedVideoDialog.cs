using UnityEngine;
using System.Collections;

/// <summary>
/// Both coroutines hide this dialog after 0.7 s, which leaves time for a closing animation.
/// </summary>
public class RewardedVideoDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator showVideo()
	{
		yield return new WaitForSeconds (0.7f);
		gameObject.SetActive (false);

	}

	IEnumerator exitDialog()
	{
		yield return new WaitForSeconds (0.7f);
		gameObject.SetActive (false);
	}

}
