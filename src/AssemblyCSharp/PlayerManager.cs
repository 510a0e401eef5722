/*
 * Keeps a list of player controllers, and init copies them into a dictionary keyed by list
 * position, 0 to Count-1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class PlayerManager:MonoBehaviour {
		private List<PlayerController> Players;
		private Dictionary<int,PlayerController> PlayerTable = new Dictionary<int, PlayerController>();
	
		public PlayerManager (List<PlayerController> Players) {
			this.Players = Players;
		}

		private void init() {
			for (int i = 0; i < Players.Count; i++) {
				// Add throws on an existing key, so init can fill an empty table only once.
				PlayerTable.Add (i, Players [i]);		
			}
		}
	}

}
