/*
 * Runs the seating phase. On entry each active player view is shown, and opponents' scores are
 * hidden on open and joker tables. Profile data is then loaded from Photon custom properties: a
 * shared room entry for bots, or each human player's own profile entry.
 */
using Facebook.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class SetPlayersState : BaseGameState
	{
		public SetPlayersState ()
		{
		}

		public override void Enter ()
		{
			base.Enter ();
			VLog.d ("SetPlayersState", "Enter");
			foreach (PlayerController PlayerContoller in PlayerContainer.GetActivePlayers ()) {
				PlayerContoller.Show ();
				if (GameType == GameType.OPEN_TABLE && !( PlayerContoller is MyPlayerController)) {
					PlayerContoller.HidePlayerScore ();
				}
				else if (GameType == GameType.JOKER_TABLE && !(PlayerContoller is MyPlayerController)) {
					PlayerContoller.HidePlayerScore ();
				}
				SetUserData (PlayerContoller.PhotonID, PlayerContoller);
			}
		}

		public override void Exit ()
		{
			base.Exit ();
			VLog.d ("SetPlayersState", "Exit");
		}
		void SetUserData (int PhotonID, PlayerController PlayerController)
		{
			
			// Every bot reads the same room-wide BotProperties JSON, and a seat is marked as a bot
			// only when parsing yields a model.
			if (BotPhotonID.IsBot (PhotonID)) {
				string BotProfile = (string)PhotonNetwork.room.customProperties [ "BotProperties" ];
				PlayerDataModel PlayerDataModel = JsonUtility.FromJson<PlayerDataModel> (BotProfile);
				if (PlayerDataModel != null) {
					PlayerController.SetData (PlayerDataModel);
					PlayerController.IsBot = true;
				}
			} else {
				PhotonPlayer Player = PhotonPlayer.Find (PhotonID);
				if (Player != null) {
					ExitGames.Client.Photon.Hashtable props = Player.customProperties;
					string profileJsonStr = (string)props [ "profile" ];
					// A missing or empty profile leaves the seat's data unchanged.
					if (!string.IsNullOrEmpty (profileJsonStr)) {
						PlayerDataModel PlayerDataModel = JsonUtility.FromJson<PlayerDataModel> (profileJsonStr);
						PlayerController.SetData (PlayerDataModel);
					}
				}
			}
		}
	}

}
