/*
 * A chat popup that only inherits ClosablePopup's Close.
 */
namespace AssemblyCSharp
{
	public class ChatPopup : ClosablePopup
	{
	}
}
