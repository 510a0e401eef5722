using UnityEngine;

namespace AssemblyCSharp
{
	public class BotNotAvailablePopupScript : MonoBehaviour
	{
	}
}
