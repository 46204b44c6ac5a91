 

/*
 * Drives a roaming animal with a NavMeshAgent: it wanders between five waypoints, runs to its
 * waypoint when the player is at mid range, and attacks at close range before running off. A frame
 * counter decides when a new waypoint is picked, and the Death flag stops the agent.
 */
using UnityEngine;

public class DesertStag : MonoBehaviour {
	

	NavMeshAgent agent;
	public bool Death;
	public GameObject targetPosition;

	public int timethink;
	public Transform Myself;
	public GameObject[] Targets;
	public float Speed = 1f;

	public GameObject Player;

	public bool run;

	private int index;

	public float attacktime = 15f;
	private int indexR;
	public float distance;
	public float playerDist;

	void Start ()
	{
		 
			
		Player = GameObject.FindGameObjectWithTag("Player");
		Targets = new GameObject[5];

		for (int i = 0; i < 5; i++)
		{
			Targets[i]  = GameObject.Find("DTarget" + (i + 1));
		}

		Death = false;
		run   = false;
	 
		agent = gameObject.GetComponent<NavMeshAgent>();
	}
	
	void Update()
	{

		if(!Death)
		{
 
		// timethink counts frames, not seconds; when it runs out a new waypoint is drawn and
		// movement is skipped for that frame, and Random.Range with ints gives 100 to 399.
		if(timethink <= 0)
		{
			timethink = Random.Range(100,400);
			index = Random.Range(0, Targets.Length);
			targetPosition = Targets[index];
		}
		else
		{
			timethink -= 1;
 
			playerDist = Vector3.Distance(Player.transform.position,transform.position);
			distance = Vector3.Distance(targetPosition.transform.position, transform.position);

			// Far from the player the attack budget resets to 16, so each new approach allows that
			// many frames of attack.
			if(playerDist > 30)
			{
				attacktime = 16f;
				agent.SetDestination(targetPosition.transform.position);
				if(distance < 2)
				{
					gameObject.GetComponent<Animation>().CrossFade("idle1", 0.8f);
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
			else if(playerDist < 30  && playerDist > 5)
			{
				if(distance < 2)
				{
					gameObject.GetComponent<Animation>().CrossFade("idle1", 0.8f);
					agent.speed = 0;
					agent.SetDestination(transform.position);
				}
				else
				{
					gameObject.GetComponent<Animation>().CrossFade("run", 1);
					agent.speed = 7;
					agent.SetDestination(targetPosition.transform.position);
				}
				
			}
			else if(playerDist < 5)
			{

				// attacktime drops by one per frame of attack; once spent, the animal runs back to
				// its waypoint at speed 7 until the player moves beyond 30 units.
				if(attacktime > 0)
				{
					attacktime -= 1;
					gameObject.GetComponent<Animation>().CrossFade("hornAttack1", 0.8f);
					agent.speed = 0;

				   var targetRotation = Quaternion.LookRotation( (Player.transform.position - transform.position).normalized );
                    transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, Time.deltaTime * (5.0f));
				}
				else if(attacktime <= 0)
				{
					gameObject.GetComponent<Animation>().CrossFade("run", 1);
					agent.speed = 7;
					agent.SetDestination(targetPosition.transform.position);
				}
			}
		}
	}
	else if(Death)
	{
	 
		agent.speed = 0;
	}
	}
}
