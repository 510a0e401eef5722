using UnityEngine;

namespace AssemblyCSharp
{
	public static class VLog
	{
		public static void d (params string[] messages)
		{
			Debug.Log (string.Join (" ", messages));
		}

		/// <summary>
		/// Errors and exceptions that LogManager receives from the engine's log callback.
		/// </summary>
		public static void DroidLog (string[] messages)
		{
			Debug.Log ("DroidLog: " + string.Join ("\n", messages));
		}
	}

	public enum Colors
	{
		red,
		green,
		blue,
		cyan,
		yellow
	}

	public static class ColorsExtensions
	{
		/// <summary>
		/// Wraps the message in the engine's rich-text colour tag.
		/// </summary>
		public static string Colored (this string message, Colors color)
		{
			return "<color=" + color + ">" + message + "</color>";
		}
	}

	public class Delegates
	{
		public delegate void ActionFinish ();
	}
}
