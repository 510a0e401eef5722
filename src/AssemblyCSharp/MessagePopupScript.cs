using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>A message with an OK button (Close).</summary>
	public class MessagePopupScript : ClosablePopup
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
	}
}
