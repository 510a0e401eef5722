using UnityEngine;

namespace AssemblyCSharp
{
	public class ChatPopup : MonoBehaviour
	{
	}
}
