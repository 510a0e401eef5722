using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A scene script that GameController reports the room service's events to.
	/// </summary>
	public abstract class BaseScene : MonoBehaviour, IBaseScene
	{
		public abstract void ServerConnected ();
		public abstract void ServerDisconnected ();
		public abstract void LoginSuccessfully ();

		public virtual void RoomJoinSuccess ()
		{
		}

		public virtual void RoomJoinFailure ()
		{
		}
	}
}
