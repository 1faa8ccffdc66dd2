using UnityEngine;

/// <summary>
/// Added to the sticker and present clones. Like Jug_Drag, it keeps the offset between the object
/// and the pointer on the press and follows the pointer while held; unlike the jug it stays where
/// it is dropped.
/// </summary>
public class Drag : MonoBehaviour
{
	private Vector3 offset;

	void OnMouseDown()
	{
		offset = transform.position - getPostion();
	}

	void OnMouseDrag()
	{
		transform.position = getPostion() + offset;
	}

	Vector3 getPostion()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	}
}
