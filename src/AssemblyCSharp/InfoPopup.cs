using UnityEngine;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
	public class InfoPopup : MonoBehaviour
	{
		public void SetValues ()
		{
		}
	}
}
