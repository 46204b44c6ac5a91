 
/*
 * Moves the camera each frame toward one of two anchor transforms found by name at start, and the
 * Fire3 button toggles between them; the aimed anchor is the object named Look.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{

	public bool aim;
	public Transform StandartPos;
	public Transform LookAtPos;
	public Transform Crosshair;
	public Transform muzzle;
	public Vector3 CamposAngles;
	public float Smooth = 10f;

	void Start()
	{
		StandartPos = GameObject.Find("Cam").transform;
		Crosshair = GameObject.Find("Quad").transform;
	
		if(GameObject.Find("Look"))
		{
			LookAtPos = GameObject.Find("Look").transform;
		}
		 
	}

	void LateUpdate ()
	{
		if (CFInput.GetButtonDown("Fire3"))
		{
			aim = !aim;
		}
	

		// Lerp by Time.deltaTime * Smooth closes a share of the remaining gap each frame: at 60
		// fps with Smooth 10, about a sixth.
		if(aim)
			{
		 
		transform.position = Vector3.Lerp(transform.position, LookAtPos.position, Time.deltaTime * Smooth);
		transform.forward = Vector3.Lerp(transform.forward, LookAtPos.forward, Time.deltaTime * Smooth);
      
		}
  
		else
			{
	 
		transform.position = Vector3.Lerp(transform.position, StandartPos.position, Time.deltaTime * Smooth);

		transform.forward = Vector3.Lerp(transform.forward, StandartPos.forward, Time.deltaTime * Smooth);

			} 
	}


}
