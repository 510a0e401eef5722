/*
 * An about popup that only inherits ClosablePopup's closing.
 */
namespace AssemblyCSharp
{
	public class AboutUsPopup : ClosablePopup
	{
	}
}
