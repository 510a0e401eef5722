// Stand-in for the hosted room service: rooms by lobby, the local player, properties, events and web
// calls, all in this process. What it answers is queued and handed to the client one frame later by
// PhotonHandler, so the client sees it as it would see a network answer. Behind it: WebService (the
// web back end) and GameServer (the server-side game logic).
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public static class RoomService
{
	internal static readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room> ();
	static readonly Queue<Action> Pending = new Queue<Action> ();
	internal static int NextPlayerId = 1;
	static PhotonHandler Handler;

	/// <summary>While true the service can't be reached: a connect gets no answer.</summary>
	public static bool Unreachable;

	public static void Reset ()
	{
		Rooms.Clear ();
		Pending.Clear ();
		NextPlayerId = 1;
		Unreachable = false;
		PhotonNetwork.connected = false;
		PhotonNetwork.room = null;
		PhotonNetwork.player = null;
		PhotonNetwork.OnEventCall = null;
		WebService.Reset ();
		GameServer.Reset ();
	}

	internal static void Post (Action action)
	{
		Pending.Enqueue (action);
	}

	/// <summary>Hands over what is due, then lets the game server run its clock.</summary>
	internal static void Dispatch ()
	{
		for (int n = Pending.Count; n > 0 && Pending.Count > 0; n--)
			Pending.Dequeue () ();
		if (PhotonNetwork.room != null)
			GameServer.Tick (PhotonNetwork.room);
	}

	internal static bool Connect ()
	{
		if (Handler == null) {
			GameObject handler = new GameObject ("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad (handler);
			Handler = handler.AddComponent<PhotonHandler> ();
		}
		if (PhotonNetwork.connected || Unreachable)
			return !Unreachable;
		Post (() => {
			PhotonNetwork.connected = true;
			PhotonNetwork.player = new PhotonPlayer (NextPlayerId++, true);
			PhotonNetwork.Callback (t => t.OnConnectedToMaster ());
		});
		return true;
	}

	internal static void Disconnect ()
	{
		Leave ();
		PhotonNetwork.connected = false;
		Post (() => PhotonNetwork.Callback (t => t.OnDisconnectedFromPhoton ()));
	}

	internal static bool JoinRandom (string lobby)
	{
		if (!PhotonNetwork.connected)
			return false;
		foreach (Room room in Rooms.Values) {
			if (room.Lobby == lobby && room.open && room.playerCount < room.maxPlayers)
				return Enter (room, PhotonNetwork.player, false);
		}
		Post (() => PhotonNetwork.Callback (t => t.OnPhotonRandomJoinFailed ()));
		return true;
	}

	/// <summary>Enters the named room, or creates it in the lobby when there is none.</summary>
	internal static bool JoinOrCreate (PhotonPlayer player, string name, RoomOptions options, string lobby)
	{
		Room room;
		if (Rooms.TryGetValue (name, out room)) {
			if (room.open)
				return Enter (room, player, false);
			Post (() => PhotonNetwork.Callback (t => t.OnPhotonJoinRoomFailed ()));
			return true;
		}
		room = new Room { name = name, Lobby = lobby, open = options.IsOpen, maxPlayers = options.MaxPlayers };
		if (options.CustomRoomProperties != null)
			foreach (KeyValuePair<object, object> entry in options.CustomRoomProperties)
				room.customProperties [entry.Key] = entry.Value;
		Rooms.Add (name, room);
		return Enter (room, player, true);
	}

	/// <summary>Seats a player in the room; the local player is told it joined.</summary>
	static bool Enter (Room room, PhotonPlayer player, bool created)
	{
		if (player.isLocal) {
			if (PhotonNetwork.room == room) {
				// Already in it: the player stays seated and is told it joined.
				Post (() => PhotonNetwork.Callback (t => t.OnJoinedRoom ()));
				return true;
			}
			Leave ();
			PhotonNetwork.room = room;
			Post (() => {
				if (created)
					PhotonNetwork.Callback (t => t.OnCreatedRoom ());
				PhotonNetwork.Callback (t => t.OnJoinedRoom ());
			});
		}
		room.Players.Add (player);
		if (room.Players.Count == 1)
			room.MasterClientId = player.ID;
		GameServer.PlayerEntered (room, player, created);
		return true;
	}

	internal static bool Leave ()
	{
		Room room = PhotonNetwork.room;
		if (room == null)
			return false;
		room.Players.Remove (PhotonNetwork.player);
		PhotonNetwork.room = null;
		GameServer.PlayerLeft (room, PhotonNetwork.player);
		return true;
	}

	internal static bool RaiseEvent (byte eventCode, object content)
	{
		Room room = PhotonNetwork.room;
		if (room == null)
			return false;
		int sender = PhotonNetwork.player.ID;
		SendEvent (eventCode, content, sender);
		GameServer.ClientEvent (room, eventCode, content, sender);
		return true;
	}

	/// <summary>An event for every client in the room, from a player or (sender 0) the server.</summary>
	internal static void SendEvent (byte eventCode, object content, int senderId)
	{
		Post (() => {
			if (PhotonNetwork.OnEventCall != null)
				PhotonNetwork.OnEventCall (eventCode, content, senderId);
		});
	}

	internal static bool WebRpc (string name, IDictionary<string, string> parameters)
	{
		if (!PhotonNetwork.connected)
			return false;
		string data = WebService.Call (name, parameters ?? new Dictionary<string, string> ());
		WebRpcResponse response = new WebRpcResponse { Name = name, ReturnCode = data == null ? -1 : 0, DebugMessage = data == null ? "unknown web call" : string.Empty, Data = data };
		Post (() => PhotonNetwork.Callback (t => t.OnWebRpcResponse (response)));
		return true;
	}
}

/// <summary>Stand-in for the client library's own updater: hands over the service's answers each frame.</summary>
public class PhotonHandler : MonoBehaviour
{
	void Update ()
	{
		RoomService.Dispatch ();
	}
}

/// <summary>
/// A second client in this process, driven by a test: its own player joins or creates a room by
/// name, raises events and leaves, and the local client hears of it as of any other player.
/// </summary>
public class RemoteClient
{
	public readonly PhotonPlayer Player = new PhotonPlayer (RoomService.NextPlayerId++, false);
	Room Room;

	public void JoinOrCreateRoom (string name, string lobby)
	{
		RoomService.JoinOrCreate (Player, name, new RoomOptions (), lobby);
		Room = RoomService.Rooms [name];
	}

	public void RaiseEvent (byte eventCode, object content)
	{
		RoomService.SendEvent (eventCode, content, Player.ID);
		GameServer.ClientEvent (Room, eventCode, content, Player.ID);
	}

	public void LeaveRoom ()
	{
		Room.Players.Remove (Player);
		GameServer.PlayerLeft (Room, Player);
	}
}
