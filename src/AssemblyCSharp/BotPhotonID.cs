namespace AssemblyCSharp
{
	/// <summary>
	/// Bots have no room player; the server gives them Photon ids from FIRST to LAST.
	/// </summary>
	public static class BotPhotonID
	{
		public const int FIRST = 9001;
		public const int LAST = 9999;

		public static bool IsBot (int photonId)
		{
			return photonId >= FIRST && photonId <= LAST;
		}
	}
}
