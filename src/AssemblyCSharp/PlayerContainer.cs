using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
	public class PlayerContainer : MonoBehaviour
	{
		public PlayerController[] Players;

		public PlayerController Get (int position) { return null; }
		public PlayerController GetMePlayer () { return null; }
		public PlayerController GetPlayerUsingLocal (int localPosition) { return null; }
		public List<PlayerController> GetActivePlayers () { return new List<PlayerController> (); }
		public bool isValidUser () { return false; }
		public bool IsOccupant (PlayerController player) { return false; }
		public int FindPreviousPlayer (int position) { return -1; }
		public int GetMyPosition () { return -1; }
		public int GetPosUsingPlayer (PlayerController player) { return -1; }
		public void PackPlayer (int position) { }
		public void AddGuestPlayer (int position, int photonId) { }
		public void Reset () { }
	}
}
