/*
 * A closable popup that adds no members to ClosablePopup.
 */
namespace AssemblyCSharp
{
	public class SettingsPopup : ClosablePopup
	{
	}
}
