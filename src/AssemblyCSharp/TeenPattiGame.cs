using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The turn data the server sends with each turn: the seconds to act, the last stake and how it
	/// was played ("blind", "seen", "show" or "side_show").
	/// </summary>
	[Serializable]
	public class PlayerTurnData
	{
		public float Time;
		public string ChalValue;
		public string LastChalStatus;
	}

	/// <summary>
	/// The current hand as the server describes it. Limits of -1 mean no limit; positions of -1
	/// mean none.
	/// </summary>
	[Serializable]
	public class TeenPattiGame
	{
		public long BootAmount;
		public decimal MaxBlind = -1;
		public decimal MaxChaal = -1;
		public decimal MaxPot = -1;
		public int DealerPos = -1;
		public int PlayerTurnPosition = -1;
		public int PackedPlayerPosition = -1;
		public int WinnerPosition = -1;
		public int SideShowFrom = -1;
		public int SideShowTo = -1;
		public string PlayerShareWonChip = "0";
		public string AdminShareWonChip = "0";
		public decimal PreviousStack;
		public int PreviousChaalType = -1;
		public PlayerTurnData PlayerTurnData = new PlayerTurnData ();
		decimal ChipsOnTable;

		public void Reset ()
		{
			ChipsOnTable = 0;
			PreviousStack = 0;
			PreviousChaalType = -1;
			PlayerTurnPosition = -1;
			PackedPlayerPosition = -1;
			WinnerPosition = -1;
			SideShowFrom = -1;
			SideShowTo = -1;
			PlayerShareWonChip = "0";
			AdminShareWonChip = "0";
			PlayerTurnData = new PlayerTurnData ();
		}

		public decimal GetChipsOnTable ()
		{
			return ChipsOnTable;
		}

		public void SetChipsOnTable (decimal chips)
		{
			ChipsOnTable = chips;
		}

		public int GetPlayerTurnPosition ()
		{
			return PlayerTurnPosition;
		}

		/// <summary>
		/// The blind stake has reached the table's max blind, so a blind player must see.
		/// </summary>
		public bool MaxBlindLimitCrossed ()
		{
			return MaxBlind != -1 && PreviousChaalType == 0 && PreviousStack >= MaxBlind;
		}
	}
}
