/*
 * Serializable snapshot of one player's seat, identity, chips, dealer and bot flags, cards and
 * profile data.
 */
using System;


namespace AssemblyCSharp
{
	[System.Serializable]
	public class PlayerControllerRecord
	{
		public string Name = string.Empty;
		public int PhotonID = -1;
		public string Chips = "0";
		public int GlobalPosition = -1;
		public int LocalPosition = -1;
		public long Hammers = 0;
		public bool IsLocalPlayer = false;
		public bool IsDealer = false;
		/// <summary>
		/// Starts at -1, as do PhotonID and both positions, until assigned.
		/// </summary>
		public decimal PreviousChaal = -1;
		public int ChaalType = 0;
		public int PlayerType = 0;
		public Card[] Cards;
		public bool IsBot;
		public PlayerDataModel PlayerData;
		
	}
}
