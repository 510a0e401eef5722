namespace AssemblyCSharp
{
	/// <summary>
	/// One hand handed to CardGenerator, with the seat it belongs to.
	/// </summary>
	public class CardContainer
	{
		public Card[] Cards;
		public int Position;
	}
}
