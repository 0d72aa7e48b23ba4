/*
 * Shows a splash screen for two seconds and then the main menu. isWaiting blocks ButtonScript
 * clicks until the menu appears. ShowCredits switches between the credits view and the menu
 * buttons.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	public GameObject splashScreen;
	public GameObject creditsScreen;
	public GameObject creditsButton;
	public GameObject creditsBackButton;
	public GameObject playButton;
	public GameObject exitButton;
	
	public bool isWaiting;
	
	// Singleton
	public static MenuManager Instance { get; private set; }
	
	void Awake() {
		// Set in Awake so that ButtonScript can reach the menu through MenuManager.Instance.
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		isWaiting = true;
		StartCoroutine(SetSplashScreen());
	}
	
	public void ShowCredits(bool isShow) {
		if(isShow) {
			// The credits screen is hidden and shown through its renderer, while the buttons are
			// activated and deactivated.
			creditsScreen.renderer.enabled = true;
			creditsButton.SetActive(false);
			creditsBackButton.SetActive(true);
			
			playButton.SetActive(false);
			exitButton.SetActive(false);
		} else {
			creditsScreen.renderer.enabled = false;
			creditsButton.SetActive(true);
			creditsBackButton.SetActive(false);
			
			playButton.SetActive(true);
			exitButton.SetActive(true);
		}
	}
	
	IEnumerator SetSplashScreen() {
		splashScreen.renderer.enabled = true;
		creditsScreen.renderer.enabled = false;
		creditsButton.SetActive(false);
		creditsBackButton.SetActive(false);
		
		playButton.SetActive(false);
		exitButton.SetActive(false);
		
		// Everything stays hidden except the splash for these two seconds.
		yield return new WaitForSeconds(2);
		
		splashScreen.renderer.enabled = false;
		creditsScreen.renderer.enabled = false;
		creditsButton.SetActive(true);
		creditsBackButton.SetActive(false);
		
		playButton.SetActive(true);
		exitButton.SetActive(true);
		
		// Clearing the flag last means clicks only take effect once the menu buttons are visible.
		isWaiting = false;
	}
}
