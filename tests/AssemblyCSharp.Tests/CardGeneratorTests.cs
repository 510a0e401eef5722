using System.Linq;
using AssemblyCSharp;
using Xunit;

namespace AssemblyCSharp.Tests
{
	public class CardGeneratorTests
	{
		// "AS KS QS" -> Card[]; ranks 2..9 T J Q K A, suits C D H S (see the mapping in Card).
		static Card[] Hand (string text)
		{
			return text.Split (' ').Select (c => new Card ("CDHS".IndexOf (c [ 1 ]) * 13 + "23456789TJQKA".IndexOf (c [ 0 ]) + 1)).ToArray ();
		}

		// Hands get Position 1, 2, 3... in order; returns the winner's Position.
		static int Winner (params string[] hands)
		{
			CardContainer[] containers = hands.Select ((h, i) => new CardContainer { Cards = Hand (h), Position = i + 1 }).ToArray ();
			return CardGenerator.GetWinnerFinal (containers).Position;
		}

		[Theory]
		// Each category beats the next one down, weakest of the higher against strongest of the lower.
		[InlineData ("2S 2D 2C", "AH KH QH")]	// trail > pure sequence
		[InlineData ("2S 3S 4S", "AH KD QC")]	// pure sequence > sequence
		[InlineData ("2S 3D 4C", "AH KH JH")]	// sequence > colour
		[InlineData ("2S 3S 5S", "AH AD KC")]	// colour > pair
		[InlineData ("2S 2D 3C", "AH KD JC")]	// pair > high card
		// Sequence ends.
		[InlineData ("AS KD QC", "AH 2D 3C")]	// A-K-Q is the top sequence
		[InlineData ("AH 2D 3C", "KS QD JC")]	// A-2-3 is just below it
		[InlineData ("AH 2H 3H", "KS QS JS")]	// same order for pure sequences
		[InlineData ("2S 3D 4C", "KH AD 2C")]	// K-A-2 is no sequence
		[InlineData ("KH AD 2C", "AS QD JC")]	// K-A-2 is high card A-K-2
		[InlineData ("2S 2D 3C", "KH AD 2H")]	// and loses to any pair
		// Higher cards within a category.
		[InlineData ("3S 3D 3C", "2S 2D 2H")]	// higher trail
		[InlineData ("TS TD 2C", "9S 9D AC")]	// higher pair beats a higher odd card
		[InlineData ("9S 9D KC", "9H 9C QS")]	// same pair: higher odd card wins
		[InlineData ("AS JD 5C", "AH JC 4D")]	// high card decided by the third card
		[InlineData ("AS JS 5S", "AH JH 4H")]	// colour decided by the third card
		[InlineData ("KS QD 2C", "KH JD TC")]	// high card decided by the second card
		public void BetterHandWinsInEitherOrder (string better, string worse)
		{
			Assert.Equal (1, Winner (better, worse));
			Assert.Equal (2, Winner (worse, better));
		}

		[Theory]
		[InlineData ("AS KD 5C", "AH KC 5D")]	// high card
		[InlineData ("9S 9D KC", "9H 9C KS")]	// pair
		[InlineData ("4S 5D 6C", "4H 5C 6D")]	// sequence
		public void EqualHandsGoToTheEarlierEntry (string first, string second)
		{
			Assert.Equal (1, Winner (first, second));
			Assert.Equal (1, Winner (second, first));
		}

		[Fact]
		public void BestOfSeveralHandsWinsWhenNotFirst ()
		{
			Assert.Equal (3, Winner ("AS KD 9C", "KH KD 4S", "QS QD QC", "AH KH JH"));
			Assert.Equal (4, Winner ("2S 3D 5C", "7H 8D TS", "JS JD 2C", "AH 2H 3H", "KS QS JS"));
		}
	}
}
