using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The five seats. Players is indexed by local position, 0 being the local player; the server's
	/// global positions 0..4 are turned round so that the local player's sits at local 0. A seat is
	/// occupied while it has a PhotonID; InHand marks the seats dealt into the current hand and
	/// Packed those of them that folded.
	/// </summary>
	public class PlayerContainer : MonoBehaviour
	{
		const int Count = 5;

		public PlayerController[] Players;

		int MyPosition = -1;
		readonly bool[] InHand = new bool[Count];
		readonly bool[] Packed = new bool[Count];

		/// <summary>Set by the state machine once the server gives the local player a seat.</summary>
		public void SetMyPosition (int global) { MyPosition = global; }
		public int GetMyPosition () { return MyPosition; }

		/// <summary>The seat at a global position; null for -1 or before the local seat is known.</summary>
		public PlayerController Get (int position)
		{
			if (position < 0 || MyPosition < 0)
				return null;
			return Players [(position - MyPosition + Count) % Count];
		}

		public PlayerController GetPlayerUsingLocal (int localPosition) { return Players [localPosition]; }
		public PlayerController GetMePlayer () { return Players [0]; }
		public int GetPosUsingPlayer (PlayerController player) { return (Array.IndexOf (Players, player) + MyPosition) % Count; }
		public bool IsOccupant (PlayerController player) { return player.PhotonID != -1; }

		/// <summary>The local player was dealt into the current hand, packed or not.</summary>
		public bool isValidUser () { return MyPosition >= 0 && InHand [MyPosition]; }

		bool IsActive (int global) { return InHand [global] && !Packed [global]; }

		/// <summary>Seats in the hand and not packed, in global order.</summary>
		public List<PlayerController> GetActivePlayers ()
		{
			List<PlayerController> players = new List<PlayerController> ();
			for (int global = 0; global < Count; global++)
				if (IsActive (global))
					players.Add (Get (global));
			return players;
		}

		/// <summary>The nearest active seat before position in turn order, wrapping; -1 if none other.</summary>
		public int FindPreviousPlayer (int position)
		{
			if (position < 0)
				return -1;
			for (int i = 1; i < Count; i++) {
				int global = (position - i + Count) % Count;
				if (IsActive (global))
					return global;
			}
			return -1;
		}

		public void PackPlayer (int position) { Packed [position] = true; }

		/// <summary>Seated and dealt into the current hand.</summary>
		public void SeatPlayer (int global, int photonId) { Seat (global, photonId, true); }

		/// <summary>Seated, waiting for the next hand.</summary>
		public void AddGuestPlayer (int position, int photonId) { Seat (position, photonId, false); }

		public void RemovePlayer (int global) { Seat (global, -1, false); }

		void Seat (int global, int photonId, bool inHand)
		{
			PlayerController player = Get (global);
			player.PhotonID = photonId;
			player.GlobalPosition = global;
			InHand [global] = inHand;
			Packed [global] = false;
		}

		/// <summary>Empties every seat; the local player's global position is kept.</summary>
		public void Reset ()
		{
			foreach (PlayerController player in Players)
				player.PhotonID = -1;
			Array.Clear (InHand);
			Array.Clear (Packed);
		}
	}
}
