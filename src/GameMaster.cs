/*
 * Runs one gameplay level. On start it finds the UI panels and spawn points, takes the enemy count
 * and time limit from MenuManager.LevelNo, and spawns copies of a loaded prefab. Each frame it
 * counts the objects tagged Enemy and shows that count. It also flags game over when the health
 * slider drops below 0.1, or flags completion and stores an unlock key when no enemies remain,
 * then shows the panel for the flag that is set. The public methods change those flags, or show an
 * interstitial ad and load a scene.
 */
using UnityEngine;


public class GameMaster : MonoBehaviour {
	
	
	public GameObject Dinos;
	public GameObject[] SpawnPoints;
	public int Totaldino;
    public int index = 1;
    /// <summary>
    /// Time limit chosen per level in Start. The fallback level branch leaves it at whatever value
    /// it already had.
    /// </summary>
    public float TotlalTime;
	public bool isPaused;
    public bool iSEscaped;
	public bool isGamOver;
	public bool isComplet;
	
	public GameObject CFPP;
	public GameObject PlayGame;
	public GameObject PauseGame;
	public GameObject GamOver;
	public GameObject Complet;
	public GameObject Player;

	public float health;

    /// <summary>
    /// Refilled every frame by the tag search in Update.
    /// </summary>
    private GameObject[] totalDinLeft;
    public UILabel dinoLabel;
	private int togle;
	
	
	
	// Use this for initialization
	void Start () {
        if(GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("GamePlay");
		togle = 1;
		// GameObject.Find only returns active objects, so each of these panels must be active in
		// the scene when Start runs, or its field stays null and Update fails on it.
		PlayGame = GameObject.Find ("GamePlay");
		PauseGame = GameObject.Find ("Pause");
		GamOver = GameObject.Find ("GameOver");
		Complet= GameObject.Find ("LevelComplet");
		CFPP= GameObject.Find("CF-FPP");
		isPaused = false;
		isGamOver = false;
		isComplet = false;
		// DinoAi.health is static and so outlives scene loads. A negative leftover value is
		// restored to full here.
		if (DinoAi.health < 0.0f) 
		{
			DinoAi.health = 1.0f;	
		}

		Player = GameObject.FindGameObjectWithTag("Player");



        // One prefab, loaded from a Resources folder by name, is used for every spawn.
        Dinos = (GameObject)Resources.Load("Elephant", typeof(GameObject));

		// Expects scene objects named Target1 to Target15. The 15 slots cover the largest enemy
		// count, 15 on level 9.
		SpawnPoints = new GameObject[15];
		for (int i = 0; i < 15; i++) 
		{
			SpawnPoints[i] = GameObject.Find ("Target" + (i+1));
		}

		// Example: level 3 gives 7 enemies at Target1 to Target7 and a 150 second limit.
		if (MenuManager.LevelNo == 1) 
		{
            if(GoogleAnalytics.instance)
                GoogleAnalytics.instance.LogScreen("Level 1");
			Totaldino = 3;
			TotlalTime = 100.0f;
		}
		else if (MenuManager.LevelNo == 2) 
		{
			Totaldino = 5;
			TotlalTime = 100.0f;
			
		}

		else if (MenuManager.LevelNo == 3) 
		{
			Totaldino = 7;
			TotlalTime = 150.0f;
			
		}

		else if (MenuManager.LevelNo == 4) 
		{
			Totaldino =8;
			TotlalTime = 200.0f;
			
		}

		else if (MenuManager.LevelNo == 5) 
		{
			Totaldino = 9;
			TotlalTime = 230.0f;
			
		}

		else if (MenuManager.LevelNo == 6) 
		{
			Totaldino = 11;
			TotlalTime = 250.0f;
			
		}

		else if (MenuManager.LevelNo == 7) 
		{
			Totaldino = 12;
			TotlalTime = 260.0f;
			
		}

		else if (MenuManager.LevelNo == 8) 
		{
			Totaldino = 13;
			TotlalTime = 290.0f;
			
		}

		else if (MenuManager.LevelNo == 9) 
		{
			Totaldino = 15;
			TotlalTime = 300.0f;
			
		}

		else 
			Totaldino = 4;

		
		// Fills spawn points in order, using each point's position and rotation.
		for (int i = 0; i < Totaldino; i++) 
		{
			
			Instantiate(Dinos, SpawnPoints[i].transform.position, SpawnPoints[i].transform.rotation);
			
			
		}
	}

	
	// Update is called once per frame
	void Update () {
		
		// Completion relies on this count. Every spawned enemy must carry the Enemy tag and lose
		// it, or be destroyed, when killed.
		totalDinLeft = GameObject.FindGameObjectsWithTag("Enemy");
		
		
		int n = totalDinLeft.Length;
        dinoLabel.text = string.Format("{0}", n);

        // Game over is only ever set here. No Update path clears it; Restart reloads the scene,
        // and Start then resets the flag.
        if (!GameObject.Find("GameMaster").GetComponent<GameMaster>().isGamOver && (GameObject.Find("health").GetComponent<UISlider>().value < 0.1f))
        {
            isGamOver = true;
        }
		
		// Runs on every frame while the count is zero, so the unlock key is written again each
		// frame. Level 9 writes no key.
		if (n == 0) 
		{
			isComplet = true;
			
			// Example: clearing level 4 stores L5 = 1.
			if (MenuManager.LevelNo == 1)
			{
				PlayerPrefs.SetInt ("L2", 1);
						
			}
			
			else if (MenuManager.LevelNo == 2)
			{
				PlayerPrefs.SetInt ("L3", 1);	
						
			}

			else if (MenuManager.LevelNo == 3)
			{
				PlayerPrefs.SetInt ("L4", 1);	
						
			}

			else if (MenuManager.LevelNo == 4)
			{
				PlayerPrefs.SetInt ("L5", 1);	
						
			}

			else if (MenuManager.LevelNo == 5)
			{
				PlayerPrefs.SetInt ("L6", 1);	
						
			}

			else if (MenuManager.LevelNo == 6)
			{
				PlayerPrefs.SetInt ("L7", 1);	
						
			}

			else if (MenuManager.LevelNo == 7)
			{
				PlayerPrefs.SetInt ("L8", 1);	
						
			}

			else if (MenuManager.LevelNo == 8)
			{
				PlayerPrefs.SetInt ("L9", 1);	
						
			}

		}

		// Each branch needs exactly one of the four flags set. If two are true, or iSEscaped is
		// true, no branch runs and the panels keep their last state.
		if (!isGamOver && !isPaused && !isComplet && !iSEscaped) 
		{
            Player.gameObject.SetActive(true);
			PlayGame.gameObject.SetActive(true);
			PauseGame.gameObject.SetActive(false);
			GamOver.gameObject.SetActive(false);
			Complet.gameObject.SetActive(false);
			CFPP.gameObject.SetActive(true);
            // Pause, game over and complete mute the music; play unmutes it when music is on.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                gameObject.GetComponent<AudioSource>().mute = false;
            }
			
		}


		else if( isPaused && !isGamOver && !isComplet && !iSEscaped)
		{
			
			if (togle == 1)
			{
				
			}
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
			Player.gameObject.SetActive(false);
			PlayGame.gameObject.SetActive(false);
			PauseGame.gameObject.SetActive(true);
			GamOver.gameObject.SetActive(false);
			Complet.gameObject.SetActive(false);
			CFPP.gameObject.SetActive(false);
		}
		
		else if(!isPaused && isGamOver && !isComplet && !iSEscaped)
		{
			
			if (togle == 1)
			{
				
			}
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
			Player.gameObject.SetActive(false);
			PlayGame.gameObject.SetActive(false);
			PauseGame.gameObject.SetActive(false);
			GamOver.gameObject.SetActive(true);
			Complet.gameObject.SetActive(false);
			CFPP.gameObject.SetActive(false);
			
		}

		
		else if(!isPaused && !isGamOver && isComplet && !iSEscaped)
		{
			
			if (togle == 1)
			{
				
			}
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                gameObject.GetComponent<AudioSource>().mute = true;
            }
			Player.gameObject.SetActive(false);
			PlayGame.gameObject.SetActive(false);
			PauseGame.gameObject.SetActive(false);
			GamOver.gameObject.SetActive(false);
			Complet.gameObject.SetActive(true);
			CFPP.gameObject.SetActive(false);
			
		}
	}
	
	
	
	/// <summary>
	/// Only sets the flag; Update swaps the panels on the next frame.
	/// </summary>
	public void Pause()
	{
		isPaused = true;

        
	}
	
	public void Resume()
	{
        // The ad is requested even when the game is not paused.
        AdmobAd.Instance().ShowInterstitialAd();
		if (isPaused) 
		{
			isPaused = false;
		}
	}
	
	public void Restart()
	{
        AdmobAd.Instance().ShowInterstitialAd();
		isGamOver = false;
		// Resets the static enemy health, which would otherwise carry into the reloaded scene.
		// Start sets the instance flags again anyway.
		DinoAi.health = 1.0f;
		Application.LoadLevel (Application.loadedLevel);             
	}
	
	public void Menu()
	{
        AdmobAd.Instance().ShowInterstitialAd();
		
		// Loads the scene at build index 0.
		Application.LoadLevel (0);
	}


	public void RateUs()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=com.example.hunting.game");
	}
	
	public void NextLevel()
	{
        // Reloads the current scene with LevelNo raised by one, so Start applies the next level's
        // count and time. At level 9 or any unlisted value, nothing is loaded after the ad.
        AdmobAd.Instance().ShowInterstitialAd();
		
		if (MenuManager.LevelNo == 1) 
		{
			MenuManager.LevelNo = 2;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 2) 
		{
			MenuManager.LevelNo = 3;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 3) 
		{
			MenuManager.LevelNo = 4;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 4) 
		{
			MenuManager.LevelNo = 5;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 5) 
		{
			MenuManager.LevelNo = 6;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 6) 
		{
			MenuManager.LevelNo = 7;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 7) 
		{
			MenuManager.LevelNo = 8;
			Application.LoadLevel (Application.loadedLevel);
		}

		else if (MenuManager.LevelNo == 8) 
		{
			MenuManager.LevelNo = 9;
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	
	
	public void Yes()
	{
		
	}
	
	public void No()
	{
		
	}
	
	
	
	
	
	
}
