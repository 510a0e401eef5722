namespace AssemblyCSharp
{
	/// <summary>
	/// One playing card. Number is what gets serialised and is also the sprite name under cards/.
	/// </summary>
	[System.Serializable]
	public class Card
	{
		// Number = Suit * 13 + (Rank - 2) + 1: Rank 2..14 (11 J, 12 Q, 13 K, 14 A), Suit 0 clubs, 1 diamonds, 2 hearts, 3 spades.
		public int Number;

		public Card ()
		{
		}

		public Card (int number)
		{
			Number = number;
		}

		public int Rank { get { return (Number - 1) % 13 + 2; } }

		public int Suit { get { return (Number - 1) / 13; } }
	}
}
