using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
	public class MenuPopup : MonoBehaviour
	{
		public Button SwitchTableButton;

		public void DisableSwitchTable ()
		{
			SwitchTableButton.interactable = false;
		}
	}
}
