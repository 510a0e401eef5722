namespace AssemblyCSharp
{
	/// <summary>
	/// The cards dealt to one seat. HukumCard is a card number, shown on HUKUM tables.
	/// </summary>
	[System.Serializable]
	public class GameCards
	{
		public int Possition;
		public Card[] Cards;
		public Card[] FinalCards;
		public int HukumCard;
	}
}
