// Stand-in for the room service's server-side game logic. SKELETON - to be filled.
using ExitGames.Client.Photon;

public static class GameServer
{
	internal static void Reset () { }
	internal static void PlayerEntered (Room room, PhotonPlayer player, bool created) { }
	internal static void PlayerLeft (Room room, PhotonPlayer player) { }
	internal static void ClientEvent (Room room, byte eventCode, object content, int senderId) { }
	internal static void Tick (Room room) { }
}
