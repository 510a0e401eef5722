/*
 * Show sets the bubble's text and then activates it; Hide only deactivates it, leaving the text in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// A seat's chat bubble.
	/// </summary>
	public class ChatView : MonoBehaviour
	{
		public Text MessageText;

		public void Show (string message)
		{
			MessageText.text = message;
			gameObject.SetActive (true);
		}

		public void Hide ()
		{
			gameObject.SetActive (false);
		}
	}
}
