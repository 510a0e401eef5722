using ExitGames.Client.Photon;
using UnityEngine;

namespace AssemblyCSharp
{
	public static class PhotonUtils
	{
		/// <summary>
		/// Puts the saved player, as JSON, into the local player's "profile" property, where the
		/// table states read it.
		/// </summary>
		public static void SaveUserInPhoton ()
		{
			Hashtable Properties = new Hashtable ();
			Properties.Add ("profile", JsonUtility.ToJson (PlayerConfig.GetPlayerData ()));
			PhotonNetwork.SetPlayerCustomProperties (Properties);
		}
	}
}
