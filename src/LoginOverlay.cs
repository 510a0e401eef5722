/*
 * Wraps a progress loader in a panel that is turned on when progress is shown, with or without a
 * message, and turned off when it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginOverlay : MonoBehaviour {
	public ProgressLoader ProgressLoader;

	public void ShowProgres(){
		gameObject.SetActive (true);
		ProgressLoader.Show ();
	}

	public void ShowProgress(string Message){
		gameObject.SetActive (true);
		ProgressLoader.Show (Message);
	}

	public void HideProgress(){
		gameObject.SetActive (false);
		ProgressLoader.Hide ();
	}
}
