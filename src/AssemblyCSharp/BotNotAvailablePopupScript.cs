/*
 * A popup whose only behaviour is ClosablePopup's inherited Close.
 */
namespace AssemblyCSharp
{
	public class BotNotAvailablePopupScript : ClosablePopup
	{
	}
}
