/*
 * Defines the single listener that PhotonManager forwards room-service events to, from connecting
 * and joining rooms to player and room property changes.
 */
using ExitGames.Client.Photon;

namespace AssemblyCSharp
{
	/// <summary>
	/// What PhotonManager passes on from the room service.
	/// </summary>
	public interface IPhotonCallbacks
	{
		void ServerConnected ();
		/// <summary>
		/// Follows ServerConnected on each master connection.
		/// </summary>
		void ConnectedToMaster ();
		void ServerDisconnected ();
		void RoomJoined ();
		void RoomCreated ();
		void RandomRoomJoinFailed ();
		void RoomJoinFailed ();
		void PlayerPropertiesChanged (PhotonPlayer Player, Hashtable Properties);
		void RoomPropertiesChanged (Hashtable Properties);
		void PlayerConnected (PhotonPlayer Player);
		void PlayerDisconnected (PhotonPlayer Player);
	}
}
