using System.Collections.Generic;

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

		public virtual void PlayerJoin (int PlayerPos, int PhotonID)
		{
		}

		public virtual void PlayerLeft (int GlobalPosition)
		{
		}
	}
}
