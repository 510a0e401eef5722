/*
 * Keeps one room-service connection object alive across scene loads and relays its callbacks to
 * the IPhotonCallbacks most recently given to Attach. Connecting, matchmaking and web calls go
 * straight to PhotonNetwork, and their results come back later through the IPunCallbacks methods.
 * Each of those methods does nothing while no listener is attached. Web call answers are handled
 * here and not relayed: failures are only logged, a profile answer either reports an existing
 * session or completes login, and default user data is stored before its notice is posted.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using JsonData;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The one connection to the room service, lasting across scenes. It passes the service's
	/// callbacks on to the attached IPhotonCallbacks and handles the web calls' answers.
	/// </summary>
	public class PhotonManager : MonoBehaviour, IPunCallbacks
	{
		public static PhotonManager Instance = null;
		IPhotonCallbacks Callbacks;

		/// <summary>
		/// The first instance becomes Instance; a later one destroys its own object.
		/// </summary>
		void Awake ()
		{
			if (Instance == null)
				Instance = this;
			else if (Instance != this)
				Destroy (gameObject);
			DontDestroyOnLoad (gameObject);
			PhotonNetwork.AddCallbackTarget (this);
		}

		void OnDestroy ()
		{
			PhotonNetwork.RemoveCallbackTarget (this);
		}

		public void Attach (IPhotonCallbacks callbacks)
		{
			// Replaces any earlier listener, so only one receives events at a time.
			Callbacks = callbacks;
		}

		public void Connect2Server ()
		{
			// The app version is used as the game version, so builds with different versions do
			// not meet in the same rooms.
			PhotonNetwork.ConnectUsingSettings (Application.version);
		}

		public bool IsConnected ()
		{
			// True only once the client can send operations, not merely while it is connecting.
			return PhotonNetwork.connectedAndReady;
		}

		public void WebRPC (string name, Dictionary<string, string> parameters)
		{
			PhotonNetwork.WebRpc (name, parameters);
		}

		public void JoinRandomGame (string LobbyName)
		{
			PhotonNetwork.JoinRandomRoom (new TypedLobby (LobbyName));
		}

		/// <summary>Joins the named room, or creates it when there is none.</summary>
		public void CreateAndJoinGame (string LobbyName, string RoomId, string Unused1, string Unused2)
		{
			PhotonNetwork.JoinOrCreateRoom (RoomId, new RoomOptions (), new TypedLobby (LobbyName));
		}

		#region Room service callbacks
		public void OnConnectedToMaster ()
		{
			// Both listener methods fire, ServerConnected first, each time the master server is
			// reached.
			if (Callbacks != null) {
				Callbacks.ServerConnected ();
				Callbacks.ConnectedToMaster ();
			}
		}

		public void OnDisconnectedFromPhoton ()
		{
			if (Callbacks != null)
				Callbacks.ServerDisconnected ();
		}

		public void OnJoinedRoom ()
		{
			if (Callbacks != null)
				Callbacks.RoomJoined ();
		}

		public void OnCreatedRoom ()
		{
			if (Callbacks != null)
				Callbacks.RoomCreated ();
		}

		public void OnPhotonRandomJoinFailed ()
		{
			if (Callbacks != null)
				Callbacks.RandomRoomJoinFailed ();
		}

		public void OnPhotonJoinRoomFailed ()
		{
			if (Callbacks != null)
				Callbacks.RoomJoinFailed ();
		}

		public void OnPhotonPlayerConnected (PhotonPlayer player)
		{
			if (Callbacks != null)
				Callbacks.PlayerConnected (player);
		}

		public void OnPhotonPlayerDisconnected (PhotonPlayer player)
		{
			if (Callbacks != null)
				Callbacks.PlayerDisconnected (player);
		}

		public void OnPhotonCustomRoomPropertiesChanged (Hashtable propertiesThatChanged)
		{
			if (Callbacks != null)
				Callbacks.RoomPropertiesChanged (propertiesThatChanged);
		}

		public void OnPhotonPlayerPropertiesChanged (PhotonPlayer player, Hashtable propertiesThatChanged)
		{
			if (Callbacks != null)
				Callbacks.PlayerPropertiesChanged (player, propertiesThatChanged);
		}

		public void OnWebRpcResponse (WebRpcResponse response)
		{
			// Any nonzero return code counts as a failure: it is logged with the service's
			// message, and the data is not parsed.
			if (response.ReturnCode != 0) {
				VLog.d ("PhotonManager", response.Name, "failed", response.DebugMessage);
				return;
			}
			switch (response.Name) {
			case "CreateProfile":
				JsonUtils.UserPojo User = JsonUtility.FromJson<JsonUtils.UserPojo> (response.Data);
				// The same data is parsed twice: as UserPojo to check AlreadyPlaying, and as
				// PlayerDataModel to finish the login.
				if (User.AlreadyPlaying) {
					this.PostNotification (LoginSceneScript.Alreadylogin, User);
				} else {
					GameController.Instance.OnLoginApiSuccess (JsonUtility.FromJson<PlayerDataModel> (response.Data));
				}
				break;
			case "defaultuserdata":
				// Stored as raw JSON before the notice is posted, so observers that read
				// PlayerConfig's common data on this notice find it.
				PlayerConfig.SaveCommonData (response.Data);
				this.PostNotification (LoginSceneScript.SignUpBenefit);
				break;
			default:
				// Other answers are only logged.
				VLog.d ("PhotonManager", response.Name, response.Data);
				break;
			}
		}
		#endregion
	}
}
