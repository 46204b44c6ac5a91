/*
 * Runs a dinosaur's behaviour from the BulletHit count: at 1 it grazes between fifteen waypoints
 * and fights only nearby players, at 2 or 3 it chases and attacks from any range, and at 4 or more
 * it plays its death and is removed after two seconds. Each attack that lands lowers the health
 * slider by 0.1 and spawns blood, spaced by fireDelay and blocked while the GameMaster reports
 * pause, game over, completion or escape.
 */
using UnityEngine;

public class DinoAi : MonoBehaviour {


	NavMeshAgent agent;
	public AudioClip Attacksound;
	public GameObject targetPosition;
	public GameObject Player;
	
	public float PlayerDistance;

	public int timethink;
	public GameObject[] Targets;
	public bool run;

	 public float Speed = 1f;
	private int index;
	public float attacktime = 15f;
	private float distance;
	public int BulletHit = 1;

	void Start ()
	{
		// Start sets fireDelay to 2.11 seconds, replacing any value set in the inspector.
		fireDelay = 2.11f;

		Player = GameObject.FindGameObjectWithTag("Player");
		Blood = (GameObject) Resources.Load("Blood",typeof(GameObject));
	 
		BloodSpawn = GameObject.Find("Blood_Main").transform;
		Targets = new GameObject[15];

		for (int i = 0; i < 15; i++)
		{
			Targets[i]  = GameObject.Find("Target" + (i + 1));
		}

	 

		agent = gameObject.GetComponent<NavMeshAgent>();
	}
	 
	 public Transform BloodSpawn;
	 public GameObject Blood;
	 
	  private float fireCounter;
    public float fireDelay;
	
	public static float health;
	 public GameObject blood;
	
	void Update()
	{
	
			// fireCounter grows every frame, also while wandering, so the first hit can land as
			// soon as the player comes within 10 units.
			fireCounter += Time.deltaTime;
		PlayerDistance = Vector3.Distance(Player.transform.position,transform.position);
		if(BulletHit == 1)
		{
	
			// At exactly 10 units neither branch runs and the agent keeps its last settings.
			if(PlayerDistance > 10)
			{

			
			if(timethink <= 0)
			{
				timethink= Random.Range(200,400);
				index = Random.Range(0, Targets.Length); 
				targetPosition = Targets[index];
			}
			else
			{
					timethink-= 1;

					distance = Vector3.Distance(targetPosition.transform.position, transform.position);
			 

					if(distance < 2)
					{
				
						gameObject.GetComponent<Animation>().CrossFade("idleEat", 0.8f);
						agent.speed = 0;
						agent.SetDestination(transform.position);	
					}
					else 
					{
				
						gameObject.GetComponent<Animation>().CrossFade("walk", 0.8f);
						agent.speed = 3;		    
						agent.SetDestination(targetPosition.transform.position);			
					}
			}
			}
			else if(PlayerDistance < 10)
			{

				agent.SetDestination(Player.transform.position);
				agent.speed = 0;
			 
		gameObject.GetComponent<Animation>().CrossFade("TuskComboAttack", 0.1f);

						
				transform.LookAt(Player.transform.position);
				
				  // With fireDelay 2.11, a full slider of 1 reaches 0 after ten hits, roughly 19
				  // seconds of contact after the first one.
				  if (fireCounter > fireDelay)
                 {
						if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isPaused == false)
						{
							if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isGamOver == false)
							{
								if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isComplet == false)
								{
									if(GameObject.Find("GameMaster").GetComponent<GameMaster>().iSEscaped == false)
									{

										  GameObject.Find("health").GetComponent<UISlider>().value -= 0.1f;
                      Instantiate(Blood, BloodSpawn.position, BloodSpawn.rotation);
           
                      // The counter resets only when a hit lands, so time spent while a GameMaster
                      // flag blocks hits still counts toward the next one.
                      fireCounter = 0;

									}
		
							}			
						}
						}
                 }
			 

			}

		}
		else if(BulletHit >= 2 && (BulletHit < 4))
		{
	
			// From the second hit count on, the dinosaur chases the player at speed 5.5 from any
			// distance over 10 units.
			if(PlayerDistance > 10)
			{
				agent.SetDestination(Player.transform.position);
				gameObject.GetComponent<Animation>().CrossFade("run", 1f);
				agent.speed = 5.5f;
			}
			else if(PlayerDistance < 10)
			{
	
						 gameObject.GetComponent<Animation>().CrossFade("tuskAttackR", 0.1f);

				
				agent.SetDestination(Player.transform.position);
				agent.speed = 0;

				
				transform.LookAt(Player.transform.position);
				
			   if (fireCounter > fireDelay)
                 {
					if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isPaused == false)
					{
						if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isGamOver == false)
						{
							if(GameObject.Find("GameMaster").GetComponent<GameMaster>().isComplet == false)
							{
								if(GameObject.Find("GameMaster").GetComponent<GameMaster>().iSEscaped == false)
								{
									// The sound plays with each hit, only when the stored SoundOn
									// preference is the string "True".
									if(PlayerPrefs.GetString("SoundOn") == "True")
									{
										gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
									}
											GameObject.Find("health").GetComponent<UISlider>().value -= 0.1f;
                   Instantiate(Blood, BloodSpawn.position, BloodSpawn.rotation);
           
                      fireCounter = 0;
								}
		
							}
						}
					}
					
                 }

				
			}

		}
		else if(BulletHit >= 4)
		{
		 

			agent.speed = 0;
			gameObject.GetComponent<Animation>().CrossFade("death", 0.1f);
			// Speed 0 and the death clip hold the body in place during the two seconds before
			// removal.
			Destroy(gameObject,2);
		}
	}
}
