using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A table state. It lives on the table object beside the state machine, the table views and
	/// the seats, and reaches them from there.
	/// </summary>
	public class BaseGameState : State
	{
		public BaseGameState ()
		{
		}

		public GameStateController Controller { get { return GetComponent<GameStateController> (); } }
		public TeenPattiGame Game { get { return Controller.Game; } }
		public PlayerContainer PlayerContainer { get { return GetComponent<PlayerContainer> (); } }
		public TableController TableController { get { return GetComponent<TableController> (); } }
		public GameType GameType { get { return GameController.Instance.TypeOfGame; } }
		public IEnumerable<PlayerController> AvailablePlayers { get { return PlayerContainer.Players; } }

		/// <summary>Seats the joining player as a guest for the next hand and shows the seat with
		/// the name and chips of its "profile".</summary>
		public virtual void PlayerJoin (int PlayerPos, int PhotonID)
		{
			PlayerContainer.AddGuestPlayer (PlayerPos, PhotonID);
			PhotonPlayer Joiner = PhotonPlayer.Find (PhotonID);
			string Profile = Joiner == null ? null : (string)Joiner.customProperties ["profile"];
			if (!string.IsNullOrEmpty (Profile))
				PlayerContainer.Get (PlayerPos).SetData (JsonUtility.FromJson<PlayerDataModel> (Profile));
			PlayerContainer.Get (PlayerPos).Show ();
		}

		/// <summary>Unseats the leaving player, which also takes it out of the hand, and hides the seat.</summary>
		public virtual void PlayerLeft (int GlobalPosition)
		{
			PlayerContainer.RemovePlayer (GlobalPosition);
			PlayerContainer.Get (GlobalPosition).Hide ();
		}
	}
}
