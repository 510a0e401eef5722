using UnityEngine;

namespace AssemblyCSharp
{
	public class AboutUsPopup : MonoBehaviour
	{
	}
}
