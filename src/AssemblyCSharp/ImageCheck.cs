using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// An auto-play checkbox drawn over a footer button: this object is the box and Tick its
	/// tick mark.
	/// </summary>
	public class ImageCheck : MonoBehaviour
	{
		public GameObject Tick;
		bool Checked;

		public bool GetVisibility ()
		{
			return gameObject.activeSelf;
		}

		public void ToggleVisibility (bool visible)
		{
			gameObject.SetActive (visible);
		}

		public bool IsChecked ()
		{
			return Checked;
		}

		public void CheckClicked ()
		{
			Checked = !Checked;
			Tick.SetActive (Checked);
		}

		public void Reset ()
		{
			Checked = false;
			Tick.SetActive (false);
		}
	}
}
