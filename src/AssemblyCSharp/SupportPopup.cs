/*
 * A closable popup that adds nothing to ClosablePopup.
 */
namespace AssemblyCSharp
{
	public class SupportPopup : ClosablePopup
	{
	}
}
