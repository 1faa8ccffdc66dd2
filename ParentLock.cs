using UnityEngine;

/// <summary>
/// The parent gate's dialog (PLock). Its own button in the scene sends Gate_Passed when a grown-up
/// passes it: the lock hides and the handler stored on GameManager is called back.
/// </summary>
public class ParentLock : MonoBehaviour
{
	void Gate_Passed()
	{
		gameObject.SetActive(false);
		GameManager.Instance.ParentModeOn = true;
		GameManager.Instance.targetObject.SendMessage(GameManager.Instance.callBack);
	}
}
