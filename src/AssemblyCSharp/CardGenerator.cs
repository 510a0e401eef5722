using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Ranks three-card hands: trail > pure sequence > sequence > colour > pair > high card.
	/// </summary>
	public static class CardGenerator
	{
		const int TRAIL = 5, PURE_SEQUENCE = 4, SEQUENCE = 3, COLOUR = 2, PAIR = 1, HIGH_CARD = 0;

		/// <summary>
		/// Returns the Position of the best of two or more hands. Exactly equal hands: the earlier
		/// entry in the array wins (in a side show that is the player who asked for it).
		/// </summary>
		public static CardWinner GetWinnerFinal (CardContainer[] playerCards)
		{
			int best = 0;
			int bestScore = Score (playerCards [ 0 ].Cards);
			for (int i = 1; i < playerCards.Length; i++) {
				int score = Score (playerCards [ i ].Cards);
				if (score > bestScore) {
					best = i;
					bestScore = score;
				}
			}
			return new CardWinner { Position = playerCards [ best ].Position };
		}

		// Packs category and up to three tie-break ranks (each below 16) into one comparable number.
		static int Score (Card[] cards)
		{
			int[] r = { cards [ 0 ].Rank, cards [ 1 ].Rank, cards [ 2 ].Rank };
			Array.Sort (r);
			Array.Reverse (r);
			bool colour = cards [ 0 ].Suit == cards [ 1 ].Suit && cards [ 1 ].Suit == cards [ 2 ].Suit;

			// Sequence strength: A-K-Q 15, A-2-3 14 (second highest), otherwise the top rank.
			int sequence = 0;
			if (r [ 0 ] == 14 && r [ 1 ] == 3 && r [ 2 ] == 2) {
				sequence = 14;
			} else if (r [ 0 ] == r [ 1 ] + 1 && r [ 1 ] == r [ 2 ] + 1) {
				sequence = r [ 0 ] == 14 ? 15 : r [ 0 ];
			}

			if (r [ 0 ] == r [ 2 ]) {
				return Pack (TRAIL, r [ 0 ], 0, 0);
			}
			if (sequence > 0) {
				return Pack (colour ? PURE_SEQUENCE : SEQUENCE, sequence, 0, 0);
			}
			if (colour) {
				return Pack (COLOUR, r [ 0 ], r [ 1 ], r [ 2 ]);
			}
			if (r [ 0 ] == r [ 1 ]) {
				return Pack (PAIR, r [ 0 ], r [ 2 ], 0);
			}
			if (r [ 1 ] == r [ 2 ]) {
				return Pack (PAIR, r [ 1 ], r [ 0 ], 0);
			}
			return Pack (HIGH_CARD, r [ 0 ], r [ 1 ], r [ 2 ]);
		}

		static int Pack (int category, int a, int b, int c)
		{
			return ((category * 16 + a) * 16 + b) * 16 + c;
		}
	}
}
