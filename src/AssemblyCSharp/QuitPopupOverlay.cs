using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks whether to leave the game: Yes quits, No closes the question.
	/// </summary>
	public class QuitPopupOverlay : MonoBehaviour
	{
		public Button YesButton;
		public Button NoButton;

		void Awake ()
		{
			YesButton.onClick.AddListener (Application.Quit);
			NoButton.onClick.AddListener (() => gameObject.SetActive (false));
		}

		public void ShowPopup ()
		{
			gameObject.SetActive (true);
		}
	}
}
