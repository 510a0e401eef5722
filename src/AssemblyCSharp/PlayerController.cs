using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	// SKELETON - to be filled
	public class PlayerController : MonoBehaviour
	{
		public int PhotonID = -1;
		public int GlobalPosition = -1;
		public int PlayerType;
		public int ChaalType;
		public decimal PreviousChaal = -1;
		public long Hammers;
		public bool IsBot;
		public Card[] Cards;
		public Card[] FinalCards;
		public GameObject RingSource;
		public GameObject AnimPotDest;
		public GameObject ShowView;

		decimal Score;

		public decimal GetScore () { return Score; }
		public void SetScore (decimal score) { Score = score; }
		public void SetHammers (long hammers) { Hammers = hammers; }
		public void SetData (PlayerDataModel data) { }
		public void SetDealer (bool isDealer) { }
		public void SetCards (Card[] cards) { Cards = cards; }
		public void SetFinalCards (Card[] cards) { FinalCards = cards; }
		public void Show () { }
		public void Hide () { }
		public void ShowPlayerScore () { }
		public void HidePlayerScore () { }
		public void ShowWaveView () { }
		public void HideWaveView () { }
		public void ShowChaalAmountView (decimal chaalValue, int chaalType) { }
		public void HideChaalAmountView () { }
		public void ShowCardsPanel () { }
		public void HideCardsPanel () { }
		public void HideCards () { }
		public void ShowSeeCardsButton () { }
		public void HideSeeCardsButton () { }
		public void HideSeeCardsobject () { }
		public void ShowPackObject () { }
		public void ShowState () { }
		public void HideState () { }
		public void HideShowView () { }
		public void HideHammer () { }
		public void ShowWinnerWheal () { }
		public void HideWinnerWheal () { }
		public void HideWinnerTextImage () { }
		public void HideStarAnim () { }
		public void ResetCardImages () { }
		public void ResetCardAnimator () { }
		public void ResetPlayerImage () { }
		public void ResetBackgroundImage () { }
		public void StopAnimation () { }
		public void StartSeeCardAnimation () { }
		public void StartPackCardAnimation () { }
		public void PlayStarAnim () { }
		public void PlayWinnerTextAnim () { }
		public IEnumerator PlayWhiteWinnerAnim () { yield break; }
		public IEnumerator PlayDropChips () { yield break; }
		public IEnumerator MoveChaalView (decimal chaalValue) { yield break; }
		public IEnumerator MoveCard (int cardIndex) { yield break; }
		public IEnumerator RunWaveAnim (float time) { yield break; }
		public IEnumerator ShowViewAnim (GameObject target) { yield break; }
	}

	public class MyPlayerController : PlayerController
	{
	}
}
