using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// A seat: the player's data and the child views the table states drive. Views that move
	/// (chips, cards, the show view) go back to where the scene put them when parked.
	/// </summary>
	public class PlayerController : MonoBehaviour
	{
		public const string WAVE_ANIM_END = "PlayerController.WaveAnimEnd";
		public const string CARD_SEE = "PlayerController.CardSee";
		/// <summary>Units per second of the chips, the cards and the show view.</summary>
		const float Speed = 1500;

		public int PhotonID = -1;
		public int GlobalPosition = -1;
		public int PlayerType;
		/// <summary>0 blind, 1 seen.</summary>
		public int ChaalType;
		public decimal PreviousChaal = -1;
		public long Hammers;
		public bool IsBot;
		public Card[] Cards;
		public Card[] FinalCards;

		public Text NameText;
		public Text ScoreText;
		public Image PlayerImage;
		public Sprite DefaultPlayerSprite;
		public Image Background;
		public GameObject DealerView;
		public Text StateText;
		public GameObject HammerView;
		public GameObject WaveView;
		public Image WaveImage;
		public GameObject ChaalAmountView;
		public Text ChaalAmountText;
		/// <summary>The chips that fly from the seat to Pot.</summary>
		public GameObject ChaalView;
		public GameObject Pot;
		/// <summary>Where dealt cards come from.</summary>
		public GameObject Dealer;
		public GameObject CardsPanel;
		public Animator CardAnimator;
		public Image[] CardImages;
		public Sprite CardBackSprite;
		public GameObject SeeCardsObject;
		public Button SeeCardsButton;
		public GameObject PackObject;
		public GameObject ShowView;
		public GameObject WinnerWheal;
		public GameObject WinnerTextImage;
		public GameObject StarAnim;
		public GameObject WhiteWinnerView;
		public GameObject DropChipsView;
		public GameObject RingSource;
		public GameObject AnimPotDest;

		decimal Score;
		readonly Dictionary<GameObject, Vector3> Homes = new Dictionary<GameObject, Vector3> ();

		public void Show () { gameObject.SetActive (true); }
		public void Hide () { gameObject.SetActive (false); }
		public void ShowPlayerScore () { ScoreText.gameObject.SetActive (true); }
		public void HidePlayerScore () { ScoreText.gameObject.SetActive (false); }

		public void SetData (PlayerDataModel data)
		{
			NameText.text = data.UserName;
			SetScore (Convert.ToDecimal (data.Chips, CultureInfo.InvariantCulture));
			SetHammers (data.Hammers);
		}

		public decimal GetScore () { return Score; }

		public void SetScore (decimal score)
		{
			Score = score;
			ScoreText.text = CommonUtils.getCoinsInWord (score);
		}

		public void SetHammers (long hammers) { Hammers = hammers; }
		public void SetDealer (bool isDealer) { DealerView.SetActive (isDealer); }
		public void SetCards (Card[] cards) { Cards = cards; }
		public void SetFinalCards (Card[] cards) { FinalCards = cards; }

		//--------------- Cards ---------------------
		public void ShowCardsPanel () { CardsPanel.SetActive (true); }
		public void HideCardsPanel () { CardsPanel.SetActive (false); }

		/// <summary>Backs on every card, all hidden until MoveCard deals them.</summary>
		public void HideCards ()
		{
			ResetCardImages ();
			foreach (Image card in CardImages)
				card.gameObject.SetActive (false);
		}

		/// <summary>Backs on every card, each at its place in the panel.</summary>
		public void ResetCardImages ()
		{
			foreach (Image card in CardImages) {
				card.sprite = CardBackSprite;
				card.transform.localPosition = Home (card.gameObject);
			}
		}

		public void StartSeeCardAnimation ()
		{
			for (int i = 0; i < CardImages.Length; i++) {
				CardImages [i].sprite = Resources.Load<Sprite> ("cards/" + Cards [i].Number);
				CardImages [i].gameObject.SetActive (true);
			}
		}

		public void StartPackCardAnimation ()
		{
			CardAnimator.enabled = true;
			CardAnimator.Play ("Pack");
		}

		public void ResetCardAnimator ()
		{
			CardAnimator.Play ("Idle");
			CardAnimator.enabled = false;
			PackObject.SetActive (false);
		}

		public void ShowSeeCardsButton ()
		{
			SeeCardsObject.SetActive (true);
			SeeCardsButton.gameObject.SetActive (true);
		}

		public void HideSeeCardsButton () { SeeCardsButton.gameObject.SetActive (false); }
		public void HideSeeCardsobject () { SeeCardsObject.SetActive (false); }
		public void ShowPackObject () { PackObject.SetActive (true); }

		/// <summary>Card cardIndex flies from the dealer to its place and stays shown.</summary>
		public IEnumerator MoveCard (int cardIndex)
		{
			GameObject card = CardImages [cardIndex].gameObject;
			card.transform.localPosition = Home (card);
			Vector3 target = card.transform.position;
			card.transform.position = Dealer.transform.position;
			yield return Move (card, target);
		}

		//--------------- Stakes ---------------------
		public void ShowChaalAmountView (decimal chaalValue, int chaalType)
		{
			ChaalAmountText.text = (chaalType == 0 ? "Blind " : "Seen ") + CommonUtils.getCoinsInWord (chaalValue);
			ChaalAmountView.SetActive (true);
		}

		public void HideChaalAmountView () { ChaalAmountView.SetActive (false); }

		/// <summary>The chips fly from the seat into the pot, then are parked again.</summary>
		public IEnumerator MoveChaalView (decimal chaalValue)
		{
			yield return Move (ChaalView, Pot.transform.position);
			Park (ChaalView);
		}

		//--------------- Turn ---------------------
		public void ShowWaveView ()
		{
			WaveImage.fillAmount = 0;
			WaveView.SetActive (true);
			Background.color = new Color (1f, 0.85f, 0.3f);
		}

		public void HideWaveView () { WaveView.SetActive (false); }
		public void ResetBackgroundImage () { Background.color = Color.white; }

		/// <summary>
		/// Fills the turn timer over time seconds of frames, then posts WAVE_ANIM_END: the turn has
		/// timed out.
		/// </summary>
		public IEnumerator RunWaveAnim (float time)
		{
			float start = Time.time;
			while (Time.time + 1e-4f < start + time) {
				WaveImage.fillAmount = (Time.time - start) / time;
				yield return null;
			}
			WaveImage.fillAmount = 1;
			this.PostNotification (WAVE_ANIM_END);
		}

		/// <summary>Parks the chips and empties the turn timer.</summary>
		public void StopAnimation ()
		{
			Park (ChaalView);
			WaveImage.fillAmount = 0;
		}

		//--------------- Labels and marks ---------------------
		public void ShowState ()
		{
			StateText.text = ChaalType == 1 ? "Seen" : "Blind";
			StateText.gameObject.SetActive (true);
		}

		public void HideState () { StateText.gameObject.SetActive (false); }
		public void HideHammer () { HammerView.SetActive (false); }

		public void HideShowView ()
		{
			if (ShowView.activeSelf)
				ShowView.GetComponent<ShowViewIndex> ().Reset ();
			Park (ShowView);
		}

		/// <summary>This seat's show view flies, above the other seats, onto target.</summary>
		public IEnumerator ShowViewAnim (GameObject target)
		{
			Home (ShowView);
			ShowView.SetActive (true);
			yield return null;
			ShowView.GetComponent<ShowViewIndex> ().SetPositionOnTop ();
			yield return Move (ShowView, target.transform.position);
		}

		//--------------- Winner ---------------------
		public void PlayStarAnim () { StarAnim.SetActive (true); }
		public void HideStarAnim () { StarAnim.SetActive (false); }
		public void ShowWinnerWheal () { WinnerWheal.SetActive (true); }
		public void HideWinnerWheal () { WinnerWheal.SetActive (false); }
		public void PlayWinnerTextAnim () { WinnerTextImage.SetActive (true); }
		public void HideWinnerTextImage () { WinnerTextImage.SetActive (false); }
		public void ResetPlayerImage () { PlayerImage.sprite = DefaultPlayerSprite; }

		public IEnumerator PlayWhiteWinnerAnim ()
		{
			yield return Flash (WhiteWinnerView, 1);
		}

		public IEnumerator PlayDropChips ()
		{
			yield return Flash (DropChipsView, 0.5f);
		}

		//--------------- Helpers ---------------------
		IEnumerator Flash (GameObject view, float seconds)
		{
			view.SetActive (true);
			yield return new WaitForSeconds (seconds);
			view.SetActive (false);
		}

		/// <summary>Shows view and moves it to target over frames, ending there.</summary>
		IEnumerator Move (GameObject view, Vector3 target)
		{
			Home (view);
			view.SetActive (true);
			// Tracked here, not read back from the transform, so that arriving is exact.
			Vector3 at = view.transform.position;
			while (at != target) {
				yield return null;
				at = Vector3.MoveTowards (at, target, Speed * Time.deltaTime);
				view.transform.position = at;
			}
		}

		/// <summary>The local position the scene gave view, taken before it first moves.</summary>
		Vector3 Home (GameObject view)
		{
			Vector3 home;
			if (!Homes.TryGetValue (view, out home))
				Homes [view] = home = view.transform.localPosition;
			return home;
		}

		void Park (GameObject view)
		{
			view.transform.localPosition = Home (view);
			view.SetActive (false);
		}
	}
}
