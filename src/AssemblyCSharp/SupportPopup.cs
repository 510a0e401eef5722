using UnityEngine;

namespace AssemblyCSharp
{
	public class SupportPopup : MonoBehaviour
	{
	}
}
