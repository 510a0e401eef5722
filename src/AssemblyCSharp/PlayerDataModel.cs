using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The player's profile as the web service sends it and PlayerConfig keeps it.
	/// </summary>
	[Serializable]
	public class PlayerDataModel
	{
		public string UserID = string.Empty;
		public string UserName = string.Empty;
		public string UserEmail = string.Empty;
		public string ProfilePicUrl = string.Empty;
		public string FacebookID = string.Empty;
		public string IsGuest = "1";
		public string UniqueDeviceIdentifier = string.Empty;
		public string PlatformName = string.Empty;
		public string SessionKey = string.Empty;
		public string Chips = "0";
		public long Hammers;
	}
}
