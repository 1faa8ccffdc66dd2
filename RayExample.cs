/*
 * Each frame casts a ray from the mouse position. When the ray hits an object tagged Egg while
 * Clown_Obj exists, a copy of mask is placed at the pointer and parented to Clown_Obj.
 */
using UnityEngine;

public class RayExample : MonoBehaviour {


	public GameObject mask;
	Vector3 TouchPoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Cursor.visible = true;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit))
		{
			print ("Update call");
			if(hit.transform.gameObject.CompareTag("Egg") && GameObject.Find("Clown_Obj"))
			{
				// A new copy is made on every frame the pointer stays over the egg, with its first
				// child hidden and its 2D collider off.
				GameObject gm = Instantiate<GameObject>(mask); 
				gm.transform.position=getPostion();
				gm.transform.GetChild(0).gameObject.SetActive(false);
				gm.GetComponent<Collider2D>().enabled=false;
				gm.transform.SetParent(GameObject.Find("Clown_Obj").transform);
			}
		}
	}
	Vector3 getPostion()
	{
		TouchPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		TouchPoint.z=0;
		return TouchPoint;
	}
}
