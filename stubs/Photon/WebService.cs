// Stand-in for the game's web back end behind the room service's web calls. SKELETON - to be filled.
using System.Collections.Generic;

public static class WebService
{
	internal static void Reset () { }
	internal static string Call (string name, IDictionary<string, string> parameters) { return null; }
}
