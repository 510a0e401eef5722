// Builds the table scene as the engine's scene file would: SKELETON - to be filled.
namespace Example
{
	public static class TableScene
	{
		public static void BuildAndJoin (string tableType)
		{
		}
	}
}
