using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>A message with an OK button (Close).</summary>
	public class MessagePopupScript : MonoBehaviour
	{
		public Text MessageText;

		public void SetMessage (string message)
		{
			MessageText.text = message;
		}

		public void Show ()
		{
			gameObject.SetActive (true);
		}

		/// <summary>The close button: hides this popup and asks PopupHandler to close the overlay.</summary>
		public void Close ()
		{
			gameObject.SetActive (false);
			this.PostNotification (PopupHandler.CLOSE_OVERLAY);
		}
	}
}
