// Builds the table scene's popups as the engine's scene file would: SKELETON - to be filled.
using AssemblyCSharp;
using UnityEngine;

namespace Example
{
	public static class PopupScene
	{
		public static void Build (GameObject canvas, TableController table)
		{
		}
	}
}
