using UnityEngine;
using System.Collections;

public class LoadingSc : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadingSCe());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator LoadingSCe(){
		// If there is no analytics instance, the screen view is simply not logged.
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Loading Screen");
		}
		// The loading screen stays visible for 1.5 seconds before Menu loads.
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("Menu");
	}
}
