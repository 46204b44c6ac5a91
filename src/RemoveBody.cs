/*
 * Destroys the object once 15 seconds have passed since Start, checking on each physics step.
 */
using UnityEngine;

public class RemoveBody : MonoBehaviour {

	float startTime;
	float bodyStayTime = 15f;
 	
	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
	}
	 
void FixedUpdate()
	{
		 
		  if (startTime + bodyStayTime < Time.time) 
		  {
			 
			Destroy(gameObject);
		 
		 }
}
}
