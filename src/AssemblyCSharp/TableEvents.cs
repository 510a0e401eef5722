using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The table's events. The table follows the server's (sender 0), the first group. A client
	/// sends its own moves and answers (CHAAL to SEEN) for the server to relay, and the last group
	/// for the server alone. Each payload is a TableMove as JSON, a hand start a TableHand.
	/// </summary>
	public static class TableEvents
	{
		public const byte HAND_START = 1;
		public const byte TURN = 2;
		public const byte CHAAL = 3;
		public const byte PACK = 4;
		public const byte SHOW = 5;
		public const byte SIDE_SHOW = 6;
		/// <summary>Type 1 accepted, 0 rejected.</summary>
		public const byte SIDE_SHOW_ANSWER = 7;
		public const byte HAMMER = 8;
		public const byte SEEN = 9;
		/// <summary>From the winner, Value its share, Share the admin's.</summary>
		public const byte HAND_END = 10;
		/// <summary>From the seat, To the Photon id.</summary>
		public const byte PLAYER_JOIN = 11;
		public const byte PLAYER_LEFT = 12;

		/// <summary>The deal has been shown: the first turn may start.</summary>
		public const byte START_GAME = 20;
		/// <summary>A pack has been shown: the next turn may start.</summary>
		public const byte PACK_TURN = 21;
		/// <summary>A rejected side-show has been shown: the next turn may start.</summary>
		public const byte SIDE_SHOW_CANCEL = 22;
		/// <summary>The master client's comparison: From the winner, To the loser.</summary>
		public const byte RESULT = 23;
		/// <summary>The hand's end has been shown: the next hand may start.</summary>
		public const byte GAME_COMPLETE = 24;
	}

	/// <summary>
	/// A hand's start: boot, limits, dealer, the Photon id at each global position (0 for none)
	/// and the cards of each seat in the hand.
	/// </summary>
	[Serializable]
	public class TableHand
	{
		public long BootAmount;
		public decimal MaxBlind;
		public decimal MaxChaal;
		public decimal MaxPot;
		public int DealerPos;
		public int[] PhotonIds;
		public List<GameCards> Cards;
	}

	/// <summary>
	/// A move or a turn: the seat that moves (From), its target (To), the stake (Value), blind 0 or
	/// seen 1 (Type) and, for a turn, the turn data.
	/// </summary>
	[Serializable]
	public class TableMove
	{
		public int From = -1;
		public int To = -1;
		public string Value;
		public int Type;
		public string Share;
		public PlayerTurnData Turn;
	}
}
