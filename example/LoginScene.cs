// Builds the login scene as the engine's scene file would: SKELETON - to be filled.
namespace Example
{
	public static class LoginScene
	{
		public const string Name = "login_scene";

		public static void Build ()
		{
		}
	}
}
