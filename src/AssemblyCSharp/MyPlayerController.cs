namespace AssemblyCSharp
{
	/// <summary>
	/// The local player's seat. Its see-cards button, or a turn past the blind limit (MyTurn),
	/// posts CARD_SEE, which turns the player seen and shows the faces.
	/// </summary>
	public class MyPlayerController : PlayerController
	{
		void Awake ()
		{
			SeeCardsButton.onClick.AddListener (() => this.PostNotification (CARD_SEE));
			this.AddObserver (SeeCards, CARD_SEE);
		}

		void OnDestroy ()
		{
			this.RemoveObserver (SeeCards, CARD_SEE);
		}

		void SeeCards (object sender, object args)
		{
			ChaalType = 1;
			HideSeeCardsobject ();
			StartSeeCardAnimation ();
			ShowState ();
		}
	}
}
