using UnityEngine;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
	public class GameStateController : StateMachine
	{
		public TeenPattiGame Game = new TeenPattiGame ();

		public void SendStartGameEvent () { }
		public void SendPackEvent () { }
		public void SendPackTurnEvent () { }
		public void SendGameCompleteEvent () { }
		public void SendSideShowCancelEvent () { }
		public void SendSideShowAcceptEvent (int from, int to) { }
		public void AcceptSideShow () { }
		public void RejectSideShow () { }
		public void PlayChaalOnPlayers (decimal chaalValue, int chaalType) { }
		public void ShowPlayer (decimal chaalValue, int chaalType, int from, int to) { }
		public void SideShowPlayer (decimal chaalValue, int chaalType, int from, int to) { }
		public void HammerPlayer (decimal chaalValue, int chaalType, int from, int to) { }
	}
}
