using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// The table information: its type, room, and the boot and limits of the table's current game.
	/// </summary>
	public class InfoPopup : ClosablePopup
	{
		public TableController Table;
		public Text TableTypeText, RoomNameText, BootText, MaxBlindText, MaxChaalText, MaxPotText;

		public void SetValues ()
		{
			TableTypeText.text = GameController.Instance.TypeOfGame.ToString ();
			RoomNameText.text = PhotonNetwork.room == null ? string.Empty : PhotonNetwork.room.name;
			GameStateController Controller = Table.GetComponent<GameStateController> ();
			if (Controller == null)
				return;
			TeenPattiGame Game = Controller.Game;
			BootText.text = CommonUtils.getCoinsInWord (Game.BootAmount);
			MaxBlindText.text = Limit (Game.MaxBlind);
			MaxChaalText.text = Limit (Game.MaxChaal);
			MaxPotText.text = Limit (Game.MaxPot);
		}

		/// <summary>-1 means no limit.</summary>
		static string Limit (decimal value)
		{
			return value == -1 ? "No limit" : CommonUtils.getCoinsInWord (value);
		}
	}
}
