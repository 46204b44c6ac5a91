/*
 * Runs a main menu screen through a few boolean flags: button handlers set the flags, and Update
 * reads them every frame to decide which panel is visible. Start first rewrites the sound and
 * music settings so each holds either "True" or "False". It then hides the loading splash and
 * looks up the panels, level buttons and lock objects by name. Each frame, Update redraws the two
 * setting labels from the stored settings and picks one panel. It also shows each level button
 * from 2 to 9, or its lock, based on a stored integer. Each level handler stores the chosen level
 * in a static field and sets the loading flag before loading scene index 2 asynchronously.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	private GameObject Menu;

	private GameObject Setting;
	private GameObject Escape;
	private GameObject LevelS;
	public UILabel SoundsLabel;
	public UILabel MusicLabel;

	/// <summary>
	/// Only L2 through L9 are switched against a lock object in Update, so L1 keeps whatever state
	/// it had when Start found it.
	/// </summary>
	private GameObject L1;
	private GameObject L2;
	private GameObject L3;
	private GameObject L4;
	private GameObject L5;
	private GameObject L6;
	private GameObject L7;
	private GameObject L8;
	private GameObject L9;

	private GameObject Lock2;
	private GameObject Lock3;
	private GameObject Lock4;
	private GameObject Lock5;
	private GameObject Lock6;
	private GameObject Lock7;
	private GameObject Lock8;
	private GameObject Lock9;

	/// <summary>
	/// Update tests these flags in the order settings, escape, level select. If several are true,
	/// the earliest wins: with isSetting and isEscape both true, the settings panel is shown.
	/// </summary>
	bool isSetting = false;
	bool isEscape = false;
	bool isLevelS = false;

	/// <summary>
	/// Nothing in this class sets this back to false, so once a level is picked every panel stays
	/// hidden and the splash stays shown.
	/// </summary>
	bool isLoading = false;
	public GameObject LoadingSplash;
	/// <summary>
	/// Static, so the value is kept after the scene load started by the level handlers.
	/// </summary>
	public static int LevelNo;

	
	void Start () {
		if (GoogleAnalytics.instance) 
		{
			GoogleAnalytics.instance.LogScreen("Menu");
		}
		AdmobAd.Instance().LoadInterstitialAd(true);


		// Any stored value other than "False", including a missing key, becomes "True", so sound
		// starts on by default. The same rule is applied to music below.
		if(PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
		}
		
		LoadingSplash.gameObject.SetActive(false);
		// GameObject.Find returns only active objects, so these lookups have to run before Update
		// deactivates any panel or button; an object already inactive in the scene would be null
		// here.
		Menu = GameObject.Find("Menu");
		Setting = GameObject.Find("Setting");
		Escape = GameObject.Find("Escape");
		LevelS = GameObject.Find("LevelS");

		L1 = GameObject.Find("L1");
		L2 = GameObject.Find("L2");
		L3 = GameObject.Find("L3");
		L4 = GameObject.Find("L4");
		L5 = GameObject.Find("L5");
		L6 = GameObject.Find("L6");
		L7 = GameObject.Find("L7");
		L8 = GameObject.Find("L8");
		L9 = GameObject.Find("L9");

		Lock2 = GameObject.Find("Lock2");
		Lock3 = GameObject.Find("Lock3");
		Lock4 = GameObject.Find("Lock4");
		Lock5 = GameObject.Find("Lock5");
		Lock6 = GameObject.Find("Lock6");
		Lock7 = GameObject.Find("Lock7");
		Lock8 = GameObject.Find("Lock8");
		Lock9 = GameObject.Find("Lock9");
	}
	
	// Update is called once per frame
	void Update () {

		// Because the labels are rebuilt from the stored settings every frame, a change made by
		// SoundOnOff or MusicOnOff appears on the next frame. The music branch also drives the
		// mute flag of this object's AudioSource.
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			SoundsLabel.text = "Sound On";
			SoundsLabel.color = Color.green;
			SoundsLabel.fontSize = 26;
		}
		else if(PlayerPrefs.GetString("SoundOn") == "False")
		{
			SoundsLabel.color = Color.black;
			SoundsLabel.text = "Sound Off";
			SoundsLabel.fontSize = 26;
		}
		
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			MusicLabel.color = Color.green;
			MusicLabel.text = "Music On";
			MusicLabel.fontSize = 26;
			gameObject.GetComponent<AudioSource>().mute = false;
		}
		else if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			MusicLabel.color = Color.black;
			MusicLabel.text = "Music Off";
			MusicLabel.fontSize = 26;
			gameObject.GetComponent<AudioSource>().mute = true;
		}
        // Holding Escape sets isEscape, so the next panel check shows the Escape panel unless
        // settings is open, since settings is tested first.
        if (Input.GetKey (KeyCode.Escape)) {
			isEscape = true;
			if(PlayerPrefs.GetString("MusicOn") == "True")
			{
				gameObject.GetComponent<AudioSource>().mute = true;
			}
			else if(PlayerPrefs.GetString("MusicOn") == "False")
			{
				gameObject.GetComponent<AudioSource>().mute = true;
			}
		}
		
		// The loading state overrides every panel flag.
		if(!isLoading)
		{
			if(!isSetting && !isEscape && !isLevelS) 
			{
				Menu.gameObject.SetActive(true);
				LevelS.gameObject.SetActive(false);
				Setting.gameObject.SetActive(false);
				Escape.gameObject.SetActive(false);
			}
			else if(isSetting) 
			{
				Menu.gameObject.SetActive(false);
				LevelS.gameObject.SetActive(false);
				Setting.gameObject.SetActive(true);
				Escape.gameObject.SetActive(false);
			}
			else if(isEscape) 
			{
				Menu.gameObject.SetActive(false);
				LevelS.gameObject.SetActive(false);
				Setting.gameObject.SetActive(false);
				Escape.gameObject.SetActive(true);
			}
			else if(isLevelS)
			{
				Menu.gameObject.SetActive(false);
				LevelS.gameObject.SetActive(true);
				Setting.gameObject.SetActive(false);
				Escape.gameObject.SetActive(false);
			}
		}
		else if(isLoading)
		{
			Menu.gameObject.SetActive(false);
			LevelS.gameObject.SetActive(false);
			Setting.gameObject.SetActive(false);
			Escape.gameObject.SetActive(false);
			LoadingSplash.gameObject.SetActive(true);
		}
		
		// A level is unlocked when its key stores 1; a missing key reads as 0, so the level is
		// locked. For example, with "L4" equal to 1, L4 is shown and Lock4 hidden; any other value
		// reverses both.
		if(PlayerPrefs.GetInt("L2") == 1)
		{
			L2.gameObject.SetActive(true);
			Lock2.gameObject.SetActive(false);
		}
		else
		{
			L2.gameObject.SetActive(false);
			Lock2.gameObject.SetActive(true);
		}

		if(PlayerPrefs.GetInt("L3") == 1)
		{
			L3.gameObject.SetActive(true);
			Lock3.gameObject.SetActive(false);
		}
		else
		{
			Lock3.gameObject.SetActive(true);
			L3.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("L4") == 1)
		{
			L4.gameObject.SetActive(true);
			Lock4.gameObject.SetActive(false);
		}
		else
		{
			Lock4.gameObject.SetActive(true);
			L4.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("L5") == 1)
		{
			L5.gameObject.SetActive(true);
			Lock5.gameObject.SetActive(false);
		}
		else
		{
			Lock5.gameObject.SetActive(true);
			L5.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("L6") == 1)
		{
			L6.gameObject.SetActive(true);
			Lock6.gameObject.SetActive(false);
		}
		else
		{
			Lock6.gameObject.SetActive(true);
			L6.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("L7") == 1)
		{
			L7.gameObject.SetActive(true);
			Lock7.gameObject.SetActive(false);
		}
		else
		{
			L7.gameObject.SetActive(false);
			Lock7.gameObject.SetActive(true);
		}
		if(PlayerPrefs.GetInt("L8") == 1)
		{
			L8.gameObject.SetActive(true);
			Lock8.gameObject.SetActive(false);
		}
		else
		{
			Lock8.gameObject.SetActive(true);
			L8.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("L9") == 1)
		{
			L9.gameObject.SetActive(true);
			Lock9.gameObject.SetActive(false);
		}
		else
		{
			Lock9.gameObject.SetActive(true);
			L9.gameObject.SetActive(false);
		}
		
	}
	
	public void Play()
	{
		isLevelS = true;
	}
	public void Settings()
	{
		isSetting = true;
	}
	/// <summary>
	/// Clears only one flag: settings if open, otherwise level select. isEscape is left unchanged.
	/// </summary>
	public void Back()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		if(isSetting) isSetting = false;
		else if(isLevelS) isLevelS = false;
	}
	
	/// <summary>
	/// Flips between the two strings; any other stored value is left as it is, though Start has
	/// already reduced the setting to one of the two.
	/// </summary>
	public void SoundOnOff()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
		else if(PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}
	}
	
	public void MusicOnOff()
	{
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
		}
	}
	
	public void Store()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.app");
	}
	public void Yes()
	{
		Application.Quit();
	}
	/// <summary>
	/// Clearing isEscape lets Update return to the menu or to whichever panel flag is still set.
	/// </summary>
	public void No()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		isEscape = false;
	}
	
	/// <summary>
	/// All nine level handlers follow one pattern and differ only in LevelNo. Each shows the
	/// interstitial, records the level, sets isLoading so the next Update shows the splash, and
	/// starts loading scene build index 2.
	/// </summary>
	public void LevelOne()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 1;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelTwo()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 2;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelThree()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 3;
		isLoading = true;
		Application.LoadLevelAsync(2);
		
	}
	
	public void LevelFour()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 4;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelFive()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 5;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelSix()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 6;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelSeven()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 7;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelEight()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 8;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
	
	public void LevelNine()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		LevelNo = 9;
		isLoading = true;
		Application.LoadLevelAsync(2);
	}
}
