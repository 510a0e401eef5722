/*
 * Exercises GameController against the Photon service from one setup. The constructor fixes
 * DEVICE_ID, builds the singletons, attaches a Recorder scene and connects, each followed by a
 * Step. Recorder appends the name of each scene callback to Heard, so tests check which callbacks
 * came and in what order. The tests cover guest login and the stored profile, room creation and
 * joining per game type, joining a room another client made, and the fields that web calls print.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	public class RoomServiceTests : EngineTest
	{
		class Recorder : BaseScene
		{
			public string Heard = string.Empty;
			public override void ServerConnected () { Heard += "ServerConnected "; }
			/// <summary>
			/// Disconnects leave no trace in Heard.
			/// </summary>
			public override void ServerDisconnected () { }
			public override void LoginSuccessfully () { Heard += "LoginSuccessfully "; }
			public override void RoomJoinSuccess () { Heard += "RoomJoinSuccess "; }
		}

		readonly Recorder Scene;
		readonly GameController Game;

		public RoomServiceTests ()
		{
			// DEVICE_ID feeds the stub's deviceUniqueIdentifier, giving the expected device-A.
			Environment.SetEnvironmentVariable ("DEVICE_ID", "device-A");
			Singletons.Build ();
			Engine.Step ();
			Game = GameController.Instance;
			Game.AttachScene (Scene = new GameObject ("Scene").AddComponent<Recorder> ());
			Game.ConnectToServer ();
			Engine.Step ();
		}

		void Login ()
		{
			Game.GuestLogin ();
			Engine.Step ();
		}

		[Fact]
		public void ConnectingReachesTheSceneAndGuestLoginSavesTheProfileOfTheDevice ()
		{
			Assert.Equal ("ServerConnected ", Scene.Heard);
			Login ();
			PlayerDataModel player = PlayerConfig.GetPlayerData ();
			Assert.Equal (new[] { "device-A", "10000" }, new[] { player.UniqueDeviceIdentifier, player.Chips });
			Assert.Equal ("ServerConnected LoginSuccessfully ", Scene.Heard);
			// With local prefs wiped, a second guest login from the same device must still return
			// the same UserID.
			PlayerPrefs.DeleteAll ();
			Login ();
			Assert.Equal (player.UserID, PlayerConfig.GetPlayerData ().UserID);
		}

		[Fact]
		public void JoinGameCreatesARoomWhenNoneIsOpenThenJoinsItAndAPrivateGameTheNamedOne ()
		{
			Login ();
			Game.JoinGame (GameType.NORMAL_TABLE);
			Engine.RunFrames (2);
			Room room = PhotonNetwork.room;
			// A new room is named from the UserID, an underscore and 18 digits.
			Assert.Matches ("^" + PlayerConfig.GetPlayerData ().UserID + "_\\d{18}$", room.name);
			Assert.Equal ("normal_table11", room.Lobby);
			// A second JoinGame must join the open room made by the first, not create another.
			Game.JoinGame (GameType.NORMAL_TABLE);
			Engine.Step ();
			Assert.Same (room, PhotonNetwork.room);
			Assert.True (room.open);
			Assert.EndsWith ("RoomJoinSuccess RoomJoinSuccess ", Scene.Heard);
			Game.JoinPrivateGame (GameType.PRIVATE_TABLE, "x_AB12");
			Engine.Step ();
			Assert.Equal (new[] { "x_AB12", "private_table11" }, new[] { PhotonNetwork.room.name, PhotonNetwork.room.Lobby });
			// The player's profile custom property holds the PlayerDataModel as JSON.
			string profile = (string)PhotonNetwork.player.customProperties ["profile"];
			Assert.Equal (PlayerConfig.GetPlayerData ().UserID, JsonUtility.FromJson<PlayerDataModel> (profile).UserID);
			Game.JoinGame (GameType.AK47_TABLE);
			Engine.RunFrames (2);
			Assert.Equal ("ak47_table11", PhotonNetwork.room.Lobby);
		}

		[Fact]
		public void APrivateGameJoinsTheNamedRoomThatAnotherClientCreated ()
		{
			Login ();
			// RemoteClient makes the named room first, so joining it brings the player count to 2.
			new RemoteClient ().JoinOrCreateRoom ("1001_4321", "private_table11");
			Game.JoinPrivateGame (GameType.PRIVATE_TABLE, "1001_4321");
			Engine.Step ();
			Assert.Equal (new[] { "1001_4321", "2" }, new[] { PhotonNetwork.room.name, PhotonNetwork.room.playerCount.ToString () });
			Assert.EndsWith ("RoomJoinSuccess ", Scene.Heard);
		}

		[Fact]
		public void WebCallsReachTheServiceWithTheirFieldsForTheUserTheyName ()
		{
			Login ();
			// Printed captures what the web calls write to the console, up to and including the
			// Step.
			string printed = LoginSceneTests.Printed (() => {
				Game.UpdateUserImage ("pic://me");
				Game.SendBuyPlane ("gold", "receipt");
				Engine.Step ();
			});
			Assert.Contains ("\"ProfilePicUrl\":\"pic://me\"", printed);
			// The purchase must send PlanId gold with Paid false; the receipt text is not checked.
			Assert.Matches ("planpurchase .*\"PlanId\":\"gold\",\"Paid\":false", printed);
		}
	}
}
