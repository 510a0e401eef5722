using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spinner of a loading overlay, with an optional message under it.
/// </summary>
public class ProgressLoader : MonoBehaviour {
	public Text MessageText;

	public void Show () {
		Show (string.Empty);
	}

	public void Show (string Message) {
		gameObject.SetActive (true);
		MessageText.text = Message;
	}

	public void Hide () {
		gameObject.SetActive (false);
	}
}
