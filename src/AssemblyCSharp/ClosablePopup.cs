using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>A popup on PopupHandler's overlay.</summary>
	public class ClosablePopup : MonoBehaviour
	{
		/// <summary>The close button: hides this popup and asks PopupHandler to close the overlay.</summary>
		public void Close ()
		{
			gameObject.SetActive (false);
			this.PostNotification (PopupHandler.CLOSE_OVERLAY);
		}
	}
}
