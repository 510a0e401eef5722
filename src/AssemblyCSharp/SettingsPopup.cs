using UnityEngine;

namespace AssemblyCSharp
{
	public class SettingsPopup : MonoBehaviour
	{
	}
}
