/*
 * Moves an object at a random velocity, with each component in [-359, 359). It turns 90 degrees
 * clockwise every 3 seconds, or whenever it is outside the limit box.
 */
using UnityEngine;
using System;

public class MovmntFoco : MonoBehaviour {
	
	private Vector3 speed;
	private float timing;
	
	private void Start () {
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		speed = new Vector3(UnityEngine.Random.Range(-359, 359), UnityEngine.Random.Range(-359, 359), 0);
		float width = Screen.width*2048f/Screen.height;
		
		transform.localPosition = new Vector3(width/2, 0, -2f);
		timing = 0;
	}
	
	private void FixedUpdate () {
		timing += Time.deltaTime;
		transform.localPosition += speed * Time.deltaTime;
		if(timing > 3f || CheckOuterLimits())
		{
			ChangeDirection();
			timing = 0;
		}
	}
	
	private void ChangeDirection()
	{
		// Keeps the speed's magnitude: for example, speed (3,4) becomes 5*(0.8,-0.6) = (4,-3).
		speed = speed.magnitude * new Vector3(speed.normalized.y, -speed.normalized.x, 0);
	}
	
	private bool CheckOuterLimits()
	{
		Camera cam = NGUITools.FindCameraForLayer(0);
		float width = Screen.width*2048f/Screen.height;
		// The limit box is in local units: x must stay at least 450 from each edge of the screen
		// width scaled to 2048 high, and y within ±574.
		if(transform.localPosition.x < 450 || transform.localPosition.x > width-450 || transform.localPosition.y > 574f || transform.localPosition.y < -574f)
		{
			return true;
		}
		return false;
	}
}
