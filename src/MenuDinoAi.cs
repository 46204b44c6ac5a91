/*
 * Animates menu-scene dinosaurs: while far from the object named MenuCamera each walks between six
 * waypoints at speed 2, and when the camera comes within 25 units it stops and plays an attack
 * clip chosen by its object name.
 */
using UnityEngine;

public class MenuDinoAi : MonoBehaviour {


	NavMeshAgent agent;
	public GameObject[] Targets;
	public GameObject targetPosition;
	public GameObject _Camera;
	
	public float PlayerDistance;

	public int timethink;

	public float Camdist;
 
	

	public float Speed = 1f;
	
	public bool run;

	 
	private int index;
	public float attacktime = 15f;
	private float distance;
	void Start ()
	{
	 
		Targets = new GameObject[6];

		for (int i = 0; i < 6; i++)
		{
			Targets[i]  = GameObject.Find("Target" + (i + 1));
		}

	 

		agent = gameObject.GetComponent<NavMeshAgent>();

		_Camera = GameObject.Find("MenuCamera");
	}
	
	void Update()
	{
 
 
		Camdist = Vector3.Distance(_Camera.transform.position,transform.position);

		if(Camdist > 25)
		{
			// timethink counts frames; when it reaches zero a new waypoint is chosen with a fresh
			// count of 200 to 399 frames, and movement waits until the next frame.
			if(timethink <= 0)
			{
				timethink= Random.Range(200,400);
				index = Random.Range(0, Targets.Length); 
				targetPosition = Targets[index];
			}
			else
			{
					timethink -= 1;

					distance = Vector3.Distance(targetPosition.transform.position, transform.position);
			 

					if(distance < 2)
					{
				
						gameObject.GetComponent<Animation>().CrossFade("idle", 0.8f);
						agent.speed = 0;
						agent.SetDestination(transform.position);	
					}
					else 
					{
				
						gameObject.GetComponent<Animation>().CrossFade("walk", 0.8f);
						agent.speed = 2;		    
						agent.SetDestination(targetPosition.transform.position);			
					}
			}
		}
		else if(Camdist < 25)
		{

			// Dino4 plays swing, Dino1 plays swing1 and every other name plays bite.
			if(gameObject.name != "Dino1" && gameObject.name != "Dino4")
			{
				gameObject.GetComponent<Animation>().CrossFade("bite", 0.8f);

			}
			else if( name == "Dino4" )
			{
				gameObject.GetComponent<Animation>().CrossFade("swing" , 0.8f);
			}
			else if(name == "Dino1")
			{
				gameObject.GetComponent<Animation>().CrossFade("swing1" , 0.8f);
			}
			
			agent.speed = 0;
		 

			 
		}
	}
}
