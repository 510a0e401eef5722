using UnityEngine;

namespace AssemblyCSharp
{
	public class SettingsPopup : MonoBehaviour
	{
		/// <summary>The close button: hides this popup and asks PopupHandler to close the overlay.</summary>
		public void Close ()
		{
			gameObject.SetActive (false);
			this.PostNotification (PopupHandler.CLOSE_OVERLAY);
		}
	}
}
