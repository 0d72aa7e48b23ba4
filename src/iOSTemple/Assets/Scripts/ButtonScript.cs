/*
 * Dispatches menu clicks by the clicked object's name and ignores all clicks while the splash
 * screen is showing.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	void OnMouseDown () {
		if (!MenuManager.Instance.isWaiting) {
			Debug.Log(gameObject.name);
			if (gameObject.name.Equals("CreditsButton")) {
				MenuManager.Instance.ShowCredits(true);
			} else if (gameObject.name.Equals("PlayButton")) {
				Application.LoadLevel("game");
			} else if (gameObject.name.Equals("CreditsBackButton")) {
				MenuManager.Instance.ShowCredits(false);
			} else if (gameObject.name.Equals("ExitButton")) {
				Application.Quit();
			}
		}
	}
}
