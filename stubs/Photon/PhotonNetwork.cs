// Stand-in for the hosted room service's client API. The service runs in this process (RoomService);
// answers and events reach the client on a later frame, through the callback targets, OnEventCall
// and OnWebRpcResponse, as a network service would deliver them.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public delegate void EventCallback (byte eventCode, object content, int senderId);

public interface IPunCallbacks
{
	void OnConnectedToMaster ();
	void OnDisconnectedFromPhoton ();
	void OnJoinedRoom ();
	void OnCreatedRoom ();
	void OnPhotonRandomJoinFailed ();
	void OnPhotonJoinRoomFailed ();
	void OnPhotonPlayerConnected (PhotonPlayer player);
	void OnPhotonPlayerDisconnected (PhotonPlayer player);
	void OnPhotonCustomRoomPropertiesChanged (Hashtable propertiesThatChanged);
	void OnPhotonPlayerPropertiesChanged (PhotonPlayer player, Hashtable propertiesThatChanged);
	void OnWebRpcResponse (WebRpcResponse response);
}

/// <summary>The answer to a web call: Data is the web service's JSON answer.</summary>
public class WebRpcResponse
{
	public string Name;
	public int ReturnCode;
	public string DebugMessage;
	public string Data;
}

public class TypedLobby
{
	public string Name;

	public TypedLobby (string name)
	{
		Name = name;
	}
}

public class RoomOptions
{
	public byte MaxPlayers = 5;
	public bool IsOpen = true;
	public bool IsVisible = true;
	public Hashtable CustomRoomProperties;
}

public class RaiseEventOptions
{
	public static readonly RaiseEventOptions Default = new RaiseEventOptions ();
}

public static class PhotonNetwork
{
	public static EventCallback OnEventCall;
	static readonly List<IPunCallbacks> Targets = new List<IPunCallbacks> ();

	public static bool connected { get; internal set; }
	public static bool connectedAndReady { get { return connected; } }
	public static Room room { get; internal set; }
	public static PhotonPlayer player { get; internal set; }
	public static bool isMasterClient { get { return room != null && room.MasterClientId == player.ID; } }
	public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.Players.ToArray (); } }

	public static void AddCallbackTarget (IPunCallbacks target)
	{
		if (!Targets.Contains (target))
			Targets.Add (target);
	}

	public static void RemoveCallbackTarget (IPunCallbacks target)
	{
		Targets.Remove (target);
	}

	internal static void Callback (System.Action<IPunCallbacks> call)
	{
		foreach (IPunCallbacks target in Targets.ToArray ())
			call (target);
	}

	public static bool ConnectUsingSettings (string gameVersion)
	{
		// gameVersion is ignored here; in PUN it keeps players of different game versions apart.
		return RoomService.Connect ();
	}

	public static bool Reconnect ()
	{
		return RoomService.Connect ();
	}

	public static void Disconnect ()
	{
		RoomService.Disconnect ();
	}

	public static bool JoinRandomRoom (TypedLobby lobby)
	{
		return RoomService.JoinRandom (lobby.Name);
	}

	public static bool JoinOrCreateRoom (string roomName, RoomOptions options, TypedLobby lobby)
	{
		return connected && RoomService.JoinOrCreate (player, roomName, options, lobby.Name);
	}

	public static bool LeaveRoom ()
	{
		return RoomService.Leave ();
	}

	public static void SetPlayerCustomProperties (Hashtable properties)
	{
		player.SetCustomProperties (properties);
	}

	/// <summary>Sends an event to everyone in the room, this client too.</summary>
	public static bool RaiseEvent (byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		// sendReliable and options are ignored here, and the event also reaches the sender, unlike
		// PUN, whose default options deliver it only to the other players.
		return RoomService.RaiseEvent (eventCode, eventContent);
	}

	public static bool WebRpc (string name, object parameters)
	{
		// Parameters that are not a string dictionary are dropped here, and the call goes with
		// none; PUN would send them as given.
		return RoomService.WebRpc (name, parameters as IDictionary<string, string>);
	}
}

public class Room
{
	public string name;
	public string Lobby;
	public bool open = true;
	public int maxPlayers;
	public int MasterClientId;
	public readonly Hashtable customProperties = new Hashtable ();
	internal readonly List<PhotonPlayer> Players = new List<PhotonPlayer> ();

	public int playerCount { get { return Players.Count; } }

	public void SetCustomProperties (Hashtable properties)
	{
		foreach (KeyValuePair<object, object> entry in properties)
			customProperties [entry.Key] = entry.Value;
		Hashtable changed = properties;
		RoomService.Post (() => PhotonNetwork.Callback (t => t.OnPhotonCustomRoomPropertiesChanged (changed)));
	}
}

public class PhotonPlayer
{
	public readonly int ID;
	public readonly bool isLocal;
	public readonly Hashtable customProperties = new Hashtable ();

	public PhotonPlayer (int id, bool isLocal)
	{
		ID = id;
		this.isLocal = isLocal;
	}

	public bool isMasterClient { get { return PhotonNetwork.room != null && PhotonNetwork.room.MasterClientId == ID; } }

	public static PhotonPlayer Find (int ID)
	{
		Room room = PhotonNetwork.room;
		return room == null ? null : room.Players.Find (p => p.ID == ID);
	}

	public void SetCustomProperties (Hashtable properties)
	{
		foreach (KeyValuePair<object, object> entry in properties)
			customProperties [entry.Key] = entry.Value;
		Hashtable changed = properties;
		RoomService.Post (() => PhotonNetwork.Callback (t => t.OnPhotonPlayerPropertiesChanged (this, changed)));
	}
}
