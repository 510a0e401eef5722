using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The greyed look of a seat that has packed.
	/// </summary>
	public class DisabledState : MonoBehaviour
	{
		public GameObject DisabledView;

		public void ActiveState ()
		{
			DisabledView.SetActive (false);
		}

		public void DeActiveState ()
		{
			DisabledView.SetActive (true);
		}
	}
}
