/*
 * Reads and writes the client's saved values in PlayerPrefs under four fixed keys, with objects
 * stored as JSON. Each save is written to disk at once with PlayerPrefs.Save. Unset strings read
 * back as empty.
 */
using JsonData;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// What the client keeps between runs, as JSON in PlayerPrefs. An empty store gives an empty
	/// player or empty common data.
	/// </summary>
	public static class PlayerConfig
	{
		const string PLAYER_DATA = "PlayerData";
		const string DEVICE_TOKEN = "DeviceToken";
		const string COMMON_DATA = "CommonData";
		const string CUSTOM_BOOT_AMOUNT = "CustomBootAmount";

		public static PlayerDataModel GetPlayerData ()
		{
			return Load<PlayerDataModel> (PLAYER_DATA);
		}

		public static void SavePlayerData (PlayerDataModel data)
		{
			PlayerPrefs.SetString (PLAYER_DATA, JsonUtility.ToJson (data));
			PlayerPrefs.Save ();
		}

		public static string GetDeviceToken ()
		{
			return PlayerPrefs.GetString (DEVICE_TOKEN, string.Empty);
		}

		public static void SaveCommonData (string json)
		{
			PlayerPrefs.SetString (COMMON_DATA, json);
			PlayerPrefs.Save ();
		}

		public static JsonUtils.CommonUserDataPojo GetCommonData ()
		{
			return Load<JsonUtils.CommonUserDataPojo> (COMMON_DATA);
		}

		/// <summary>
		/// Reads the same stored JSON as GetCommonData, but into a different type.
		/// </summary>
		public static JsonUtils.CommonUserData GetCommonUserData ()
		{
			return Load<JsonUtils.CommonUserData> (COMMON_DATA);
		}

		public static void SetCustomBootAmount (string bootAmount)
		{
			PlayerPrefs.SetString (CUSTOM_BOOT_AMOUNT, bootAmount);
			PlayerPrefs.Save ();
		}

		public static string GetCustomBootAmount ()
		{
			return PlayerPrefs.GetString (CUSTOM_BOOT_AMOUNT, string.Empty);
		}

		/// <summary>
		/// An unset or empty key gives new T(), so a first run's GetPlayerData is a fresh
		/// PlayerDataModel with Chips "0" and IsGuest "1".
		/// </summary>
		static T Load<T> (string key) where T : new()
		{
			string json = PlayerPrefs.GetString (key, string.Empty);
			return string.IsNullOrEmpty (json) ? new T () : JsonUtility.FromJson<T> (json);
		}
	}
}
