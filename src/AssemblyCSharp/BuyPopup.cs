/*
 * A bare buy popup component; its close button calls PopupHandler.hideBuyPopup.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class BuyPopup : MonoBehaviour
	{
	}
}
