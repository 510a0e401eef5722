/*
 * Scenes receive connection, login and room-join results through IBaseScene; IGameController takes
 * an attached scene and guest or Facebook logins.
 */
namespace AssemblyCSharp
{
	public interface IBaseScene
	{
		void ServerConnected ();
		void ServerDisconnected ();
		void LoginSuccessfully ();
		void RoomJoinSuccess ();
		void RoomJoinFailure ();
	}

	public interface IGameController
	{
		void AttachScene (IBaseScene BaseScene);
		void GuestLogin ();
		void FacebookLogin (string FacebookId, string UserName, string Email, string ProfilePic);
	}
}
