/*
 * Moves the object each frame from device tilt. It moves horizontally within minX..maxX when
 * isHorizontal is set, and vertically between minY and maxY when isVertical is set.
 */
using UnityEngine;

public class AccelerometerInput : MonoBehaviour 
{
	
	public bool isHorizontal;
	public float minX;
	public float maxX;

	
	public bool isVertical;
	public float minY;
	public float maxY;
	
	public float speed;
	
	void Update()
	{
		if (isHorizontal) 
		{
			if(gameObject.transform.position.x>minX && gameObject.transform.position.x<maxX)
			{
				transform.Translate(Input.acceleration.x*Time.deltaTime*speed, 0f, 0f);
			}
			else if(gameObject.transform.position.x < minX)
			{
				// Outside the range, tilt is ignored and the object drifts back at 0.5 units per
				// second. A position exactly at minX falls to the else branch and steps down, and
				// the next frame pushes it back up.
				transform.Translate(0.5f*Time.deltaTime, 0f, 0f);

			}
			else
			{
				transform.Translate(-0.5f*Time.deltaTime, 0f*Time.deltaTime, 0f);
			}
		}
		if (isVertical) 
		{
			// Vertical moves use raw acceleration, not scaled by deltaTime or speed. A downward
			// tilt moves only while above minY, an upward tilt only while below maxY, and depth
			// follows the negated z acceleration.
			if(gameObject.transform.position.y>minY && Input.acceleration.y<0)
			{
				transform.Translate(0, Input.acceleration.y , -Input.acceleration.z);

			}
			if(gameObject.transform.position.y <maxY && Input.acceleration.y>0)
			{
				transform.Translate(0, Input.acceleration.y, -Input.acceleration.z);
			}
		}
	}
	
}
