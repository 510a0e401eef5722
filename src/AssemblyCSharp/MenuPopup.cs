using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// The table menu. Its buttons hide it and post the names PopupHandler observes to open the
	/// about, support, store and settings popups.
	/// </summary>
	public class MenuPopup : ClosablePopup
	{
		public Button SwitchTableButton;

		public void DisableSwitchTable ()
		{
			SwitchTableButton.interactable = false;
		}

		public void Open (string notification)
		{
			gameObject.SetActive (false);
			this.PostNotification (notification);
		}
	}
}
