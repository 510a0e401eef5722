namespace AssemblyCSharp
{
	/// <summary>
	/// The local player's seat. Its see-cards button turns the player seen and shows the faces.
	/// </summary>
	public class MyPlayerController : PlayerController
	{
		void Awake ()
		{
			SeeCardsButton.onClick.AddListener (SeeCards);
		}

		void SeeCards ()
		{
			ChaalType = 1;
			HideSeeCardsobject ();
			StartSeeCardAnimation ();
			ShowState ();
			this.PostNotification (CARD_SEE);
		}
	}
}
