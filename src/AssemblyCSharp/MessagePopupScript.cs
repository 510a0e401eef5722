using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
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
	}
}
