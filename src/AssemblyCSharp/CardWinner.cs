namespace AssemblyCSharp
{
	/// <summary>
	/// The result of CardGenerator.GetWinnerFinal: the seat that holds the best hand.
	/// </summary>
	public class CardWinner
	{
		public int Position;
	}
}
