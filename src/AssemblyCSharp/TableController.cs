/*
 * Drives the card-table screen: it shows and hides the footer controls, chat bubbles, side-show,
 * invite and pot panels, and it animates the pot, the side-show rings and the hammer. Button
 * listeners wired in init either toggle the pre-select checkboxes or post string notifications
 * such as CHAAL_BUTTON_CLICK for other code to handle. The chaal amount is kept in
 * CurrentChaalAmount between a min and a max set by ShowChaalAmountView; the plus and minus
 * handlers double or halve it, and ChaalDiffrence lets a clamped doubling be undone exactly. The
 * pot total lives in TableChipsValue, which SetPotChipsValue sets and AnimateTextSet adds to. The
 * three ring objects made in Awake are reused by every ring animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp {
	/// <summary>
	/// Screen controller attached to the table view; the public fields are scene references that
	/// init and the show/hide methods use directly, so each must be assigned before Awake runs.
	/// </summary>
	public class TableController : MonoBehaviour {

		/// <summary>
		/// Notification names posted through PostNotification when the matching control is used;
		/// the chaal click carries the current chaal amount as a string, and the other clicks carry
		/// no value.
		/// </summary>
		public const string CHAAL_BUTTON_CLICK="TableController.ChaalButtonClick";
		public const string PACK_BUTTON_CLICK="TableController.PackButtonClick";
		public const string SHOW_BUTTON_CLICK="TableController.ShowButtonClick";
		public const string SIDE_SHOW_ACCEPT = "TableController.SideShowAccept";
		public const string SIDE_SHOW_REJECT = "TableController.SideshowReject";
		public const string SIDE_SHOW_TIME_UP = "TableController.SideShowTimeUp";
		public const string HAMMER_CLICK="TableController.HammerClick";

		public LoginOverlay Overlay;
		public Text			TableChips;
		/// <summary>
		/// Numeric pot total behind the TableChips label; AnimateTextSet counts up from it and caps
		/// it by the room's PotValue.
		/// </summary>
		decimal 			TableChipsValue;

		public ChatView		ChatView0;
		public ChatView		ChatView1;
		public ChatView		ChatView2;
		public ChatView		ChatView3;
		public ChatView		ChatView4;
		public ChatView		ChatView5;
		public ChatView		ChatView6;


		public GameObject	FooterView;
		public GameObject	GameLimitView;
		public Text			MaxBlindText;
		public Text			MaxChaalText;
		public Text			BootAmountText;
		public Text			MaxPotText;


		public Button 		PackButton;
		public Button 		ChaalButton;
		public Text			ChaalButtonText;
		public GameObject 	ChaalAmountView;
		public Button 		PlusAmountButton;
		public Button 		MinusAmountButton;
		public Text			ChaalAmountText;

		public Button 		ShowButton;
		public Text			ShowButtonText;

		public ImageCheck	ImageCheckChaal;
		public ImageCheck	ImageCheckPack;
		public ImageCheck	ImageCheckShow;

		public Image		HukumCard;
		public Button		ChatButton;

		public GameObject	NextGameWaitMessageGuest;

		//Side Show TO
		[Header("Side Show To")]
		public GameObject	SideShowToView;
		public Button		SideAccept;
		public Button 		SideShowReject;
		public Image		SideShowToProgress;

		//Show Show From
		[Header("Show Show From")]
		public GameObject	SideShowFromView;
		public Image		SideShowFromProgress;

		//Hammer
		[Header("Hammer")]
		public Button		HammerViewButton;
		public Text			HammerCountText;

		//Table Pot Panel
		[Header("Table Pot Panel")]
		public PotPanel		PotPanel;
		public GameObject	AnimPotPanel;
		public GameObject	AnimPotPanel_Dealer;
		public GameObject	DealerSharePot_Location;

		//Invite Panel
		[Header("Invite panel")]
		public GameObject InvitePanel;
		public Text InviteNumberText;
		public Button InviteButton;

		//Next Game panel
		[Header("Next Game panel")]
		public GameObject NextGameMessage;

		public GameObject SideShowRingPrefab;

		public GameObject GameType;

		public Sprite PlusSprite;
		public Sprite MinusSprite;
		public Sprite PlusSpriteGrey;
		public Sprite MinusSpriteGrey;


		/// <summary>
		/// Three pooled ring objects filled in Awake; ShowRings, HideRings, AllRings and
		/// DiagonalYelloTranslate all move these same instances, so two ring animations running
		/// together move the same rings.
		/// </summary>
		private GameObject[] Rings = new GameObject[3];
		/// <summary>
		/// While true the plus button ignores clicks; it starts true, so nothing can be raised
		/// until ShowChaalAmountView sets the limits.
		/// </summary>
		private bool MaxClickDisable = true;
		private decimal MaxChaalAmount;
		private decimal MinChaalAmount;
		private decimal CurrentChaalAmount;
		/// <summary>
		/// Amount cut off when a doubling was clamped to MaxChaalAmount, kept so the next minus
		/// click returns to the exact value from before the clamp.
		/// </summary>
		private decimal ChaalDiffrence;
		private bool MinClickDisable = false;

		public NativeShare nativeShare;
		private void Awake() {
			// init runs first so the listeners are in place, then the rings are cloned from
			// SideShowRingPrefab.
			init ();
			for (int i = 0; i < Rings.Length; i++) {
				Rings [i] = Instantiate(SideShowRingPrefab);
			}
		}

		//--------------- Side Show Ring Views---------------------
		public void ShowRings()
		{
			foreach(GameObject item in Rings)
				item.SetActive (true);
		}

		public void HideRings()
		{
			foreach(GameObject item in Rings)
				item.SetActive (false);
		} 

		//--------------- Hukum Card Views---------------------
		public void HideHukumCard()
		{
			HukumCard.gameObject.SetActive(false);
		}
		public void ShowHukumCard()
		{
			HukumCard.gameObject.SetActive(true);
		}
		public void SetHukumCardImage(int CardNumber){
			// Loads the sprite from a Resources path built from the card number; Resources.Load
			// returns null when no asset is at that path, which leaves the card image empty.
			HukumCard.sprite = Resources.Load<Sprite> ("cards/" + CardNumber);
		}

		//--------------- Progress Views---------------------
		public void ShowProgress()
		{
			Overlay.ShowProgres();
		}

		public void HideProgress()
		{
			Overlay.HideProgress();
		}

		public void LoadGameMenuScene()
		{ 
			SceneManager.LoadScene ("choose_scene");
		}


		//-------------Main RESET --------------
		public void Reset()
		{
			ChaalAmountText.text = "0";
			this.CurrentChaalAmount=0;
			TableChips.text = "0";
			TableChipsValue = 0;
			ResetComponents ();
		}

		/// <summary>
		/// Removes any Player1TurnState to Player4TurnState component on this object; Destroy takes
		/// effect at the end of the current frame, so the components can still be found until then.
		/// </summary>
		public void ResetComponents()
		{
			Player1TurnState p1 = GetComponent<Player1TurnState>();
			if (p1 != null)
				Destroy (p1);

			Player2TurnState p2 = GetComponent<Player2TurnState>();
			if (p2 != null)
				Destroy (p2);
			Player3TurnState p3 = GetComponent<Player3TurnState>();
			if (p3 != null)
				Destroy (p3);
			Player4TurnState p4 = GetComponent<Player4TurnState>();
			if (p4 != null)
				Destroy (p4);
		}

		//------------GetCurrentChaal-----------------
		public decimal GetCurrentChaal()
		{
			return CurrentChaalAmount; 
		}

		//--------------Show Footer view--------------------
		public void ShowFooterview(){
			FooterView.SetActive(true);
			HideChatButton ();
			HidePackButton ();
			HideGameLimitView ();
			HideChaalButton ();
			HideChaalAmountView ();
			HideShowButton ();
		}

		public void HideFooterView(){
			FooterView.SetActive(false);
		}



		//-------------Show Chat Views--------------
		public void HideChatViews()
		{
			ChatView0.Hide ();
			ChatView1.Hide ();
			ChatView2.Hide ();
			ChatView3.Hide ();
			ChatView4.Hide ();
			ChatView5.Hide ();
			ChatView6.Hide ();
		}

		/// <summary>
		/// LocalPosition selects one of the seven chat bubbles, 0 to 6; any other value shows
		/// nothing.
		/// </summary>
		public void ShowMessage(int LocalPosition,string Message)
		{
			switch (LocalPosition) {
			case 0:
				ChatView0.Show (Message);
				break;
			case 1:
				ChatView1.Show (Message);
				break;
			case 2:
				ChatView2.Show (Message);
				break;
			case 3:
				ChatView3.Show (Message);
				break;
			case 4:
				ChatView4.Show (Message);
				break;
			case 5:
				ChatView5.Show (Message);
				break;
			case 6:
				ChatView6.Show (Message);
				break;
			default:
				break;
			}

		}

		//----------------GameLimitView-----------------------
		public void ShowGameLimitView(decimal MaxBlindLimit,decimal MaxChaalLimit,long BootAmount,decimal MaxPot)
		{ 
			GameLimitView.SetActive (true);
			if (MaxChaalLimit == -1) {
				MaxChaalText.text = "No limit";
			} else {
				MaxChaalText.text = CommonUtils.getCoinsInWord (MaxChaalLimit); 	
			}
			if (MaxPot == -1) {
				MaxPotText.text = "No limit";
			} else {
				MaxPotText.text = CommonUtils.getCoinsInWord (MaxPot);
			}
			 
			MaxBlindText.text = CommonUtils.getCoinsInWord(MaxBlindLimit); 
			BootAmountText.text = CommonUtils.getCoinsInWord(BootAmount); 

		}

		//----------------Hide GameLimitView-----------------------
		public void HideGameLimitView()
		{
			GameLimitView.SetActive (false);
		}

		//----------------Chaal Views-----------------------
		public void SetChaalButtonText(string Message){
			this.ChaalButtonText.text = Message;
		}

		public void ShowChaalButton()
		{
			this.ChaalButton.gameObject.SetActive (true);
		}
		public void HideChaalButton()
		{
			this.ChaalButton.gameObject.SetActive (false);
		}

		//--------------Pack Views-----------------
		public void ShowPackButton()
		{
			this.PackButton.gameObject.SetActive (true);
		}
		public void HidePackButton()
		{
			this.PackButton.gameObject.SetActive (false);
		}

		// ------------- CHAT BUTTON VIEWS -------------------
		public void ShowChatButton()
		{
			this.ChatButton.gameObject.SetActive(true);
		}

		public void HideChatButton()
		{
			this.ChatButton.gameObject.SetActive(false);
		}


		//------------CHaal,Pack,Show button Enabling/Disabling--------
		public void DisableChaalButton(){
			ChaalButton.interactable = false;
		}

		public void EnableChaalButton(){
			ChaalButton.interactable = true;
		}

		public void DisableShowButton(){
			ShowButton.interactable = false;
		}

		public void EnableShowButton(){
			ShowButton.interactable = true;
		}

		public void DisableHammer(){
			HammerViewButton.interactable = false;
		}
		public void EnableHammer(){
			HammerViewButton.interactable = true;
		}



		/// <summary>
		/// One button serves both actions, so only its label changes; the notification posted on
		/// click is SHOW_BUTTON_CLICK in either case.
		/// </summary>
		public void ShowShowButton(bool SideShow)
		{
			if (SideShow)
				this.ShowButtonText.text = "Side Show";
			else
				this.ShowButtonText.text = "Show";
			this.ShowButton.gameObject.SetActive (true);
		}

		public void HideShowButton()
		{
			this.ShowButton.gameObject.SetActive (false);
		}

		//---------------CHaalAmount View------------
		public void ShowChaalAmountView(decimal MaxChal,decimal MinChaal,decimal CurrentChaal)
		{
			this.MaxChaalAmount = MaxChal;
			this.MinChaalAmount = MinChaal;
			this.CurrentChaalAmount = CurrentChaal;
			if (MinChaal == CurrentChaal) {
				MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
				MinClickDisable = true;
			} else {
				MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
				MinClickDisable = false;
			}
			if (MaxChal == CurrentChaal) {
				PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
				MaxClickDisable = true;
			} else {
				PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
				MaxClickDisable = false;
			}
			ChaalAmountText.text = CommonUtils.getCoinsInWord (CurrentChaalAmount); 
			this.ChaalAmountView.gameObject.SetActive (true);
		}

		/// <summary>
		/// Shows the amount view with both plus and minus locked, leaving the stored limits and
		/// CurrentChaalAmount unchanged.
		/// </summary>
		public void ShowChaalAmountView()
		{
			MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
			MinClickDisable = true;
			PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
			MaxClickDisable = true; 
			this.ChaalAmountView.gameObject.SetActive (true);
		}


		public void HideChaalAmountView()
		{
			this.ChaalAmountView.gameObject.SetActive (false);
		}

		//------------Hammer View ------------------
		public void ShowHammerView()
		{
			this.HammerViewButton.gameObject.SetActive (true);
		}
		public void HideHammerView()
		{
			this.HammerViewButton.gameObject.SetActive (false);
		}
		public void SetHammersValue(long HammerCount)
		{
			this.HammerCountText.text = HammerCount+"";
		}

		// Hide Invite pannel
		public void HideInvitePannel()
		{
			this.InvitePanel.gameObject.SetActive (false);
		}
		// Show Invite pannel
		public void ShowInvitePannel()
		{
			this.InvitePanel.gameObject.SetActive (true);
		}

		//Set Invite Code
		public void SetInviteCode(string inviteNumber){
			InviteNumberText.text = inviteNumber;
		}
		/// <summary>
		/// Shares the invite code read back from InviteNumberText, so SetInviteCode must run first
		/// or the message carries whatever text the label holds.
		/// </summary>
		public void InviteForPrivateTable(){
			string DeepLink = InviteNumberText.text;
			string ShareMsg = "Waiting for you to join my table on Latest TeenPatti, The Best Teen Patti Game.Use my Code "+DeepLink;
			nativeShare.ShareScreenshotWithText(ShareMsg);
		}

		//--------------Ui View controller initialiser--------------
		private void init()
		{
			InviteButton.onClick.AddListener (() => {
				InviteForPrivateTable();
			});
			ChaalButton.onClick.AddListener ( () => 
				{ 
					
					// When the chaal checkbox is visible the button works as a pre-select toggle
					// rather than acting now. Chaal and pack are kept exclusive: if both end up
					// checked, the other one is unticked.
					if(ImageCheckChaal.GetVisibility())
					{
						ImageCheckChaal.CheckClicked();	
						if(ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked() )
						{	
							ImageCheckPack.CheckClicked();
						}
					}
					else
					{ 
						// The amount is sent as text, so the receiver must parse
						// CurrentChaalAmount back from the string.
						this.PostNotification(TableController.CHAAL_BUTTON_CLICK,this.CurrentChaalAmount.ToString());
					}
				}
			);

			PackButton.onClick.AddListener ( () => 
				{
					// Same toggle logic as chaal; ticking pack while chaal is already ticked
					// unticks chaal.
					if(ImageCheckPack.GetVisibility())
					{
						ImageCheckPack.CheckClicked();
						if(ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked() )
						{	
							ImageCheckChaal.CheckClicked();
						}
					}
					else
					{
						this.PostNotification(TableController.PACK_BUTTON_CLICK);
					}
				}
			);

			ShowButton.onClick.AddListener ( () => 
				{
					// The show checkbox has no partner to clear, so it just toggles.
					if(ImageCheckShow.GetVisibility())
					{
						ImageCheckShow.CheckClicked();	
					}
					else
					{
						this.PostNotification(TableController.SHOW_BUTTON_CLICK);
					}
				}
			);
			SideAccept.onClick.AddListener (() => {
				// Play Audio For Sideshow Accept
				SoundManager.instance.StartAudioSideShowAcDcSound();
				
				this.PostNotification(TableController.SIDE_SHOW_ACCEPT);
			});
			SideShowReject.onClick.AddListener (() => {
				// Play Audio For Sideshow Reject
				SoundManager.instance.StartAudioSideShowAcDcSound();
				this.PostNotification(TableController.SIDE_SHOW_REJECT);
			});
			HammerViewButton.onClick.AddListener (() => {
				this.PostNotification(TableController.HAMMER_CLICK);
			});

			PlusAmountButton.onClick.AddListener ( () => {
				if(!MaxClickDisable) {
					// Play button's click sound
					SoundManager.instance.StartAudioClickSound();
				
					decimal PreviousAmount = CurrentChaalAmount;
					decimal TableChaalLimit = MaxChaalAmount;
					// Each plus click doubles the amount. If the double passes the limit it is
					// clamped and the cut is saved: current 300 with max 500 gives 600, clamped to
					// 500 with ChaalDiffrence 200. Without a clamp the saved difference is
					// cleared.
					decimal CurrentAmount = PreviousAmount * 2;

					if (CurrentAmount > TableChaalLimit) {
						ChaalDiffrence = TableChaalLimit - PreviousAmount;
						CurrentAmount = TableChaalLimit;
					} else {
						ChaalDiffrence = 0;
					}
						
					CurrentChaalAmount = CurrentAmount;
					ChaalAmountText.text = CommonUtils.getCoinsInWord (CurrentChaalAmount); 
					// Reaching the maximum locks plus; any value above the minimum unlocks minus,
					// so after one raise the player can go back.
					if(CurrentChaalAmount == MaxChaalAmount)
					{
						MaxClickDisable = true;
						PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
					}
					if(CurrentChaalAmount > MinChaalAmount)
					{
						MinClickDisable = false;
						MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
					}
				}
			});

			MinusAmountButton.onClick.AddListener (MinusClick) ;
		}

		/// <summary>
		/// Undoes one plus step. If the last raise was clamped, it subtracts the saved difference
		/// (500 minus 200 gives back 300) and clears it; otherwise it halves (400 gives 200).
		/// Reaching the minimum locks minus, and any value below the maximum unlocks plus.
		/// </summary>
		private void MinusClick()
		{
			decimal CurrentAmount = 0;
			// A locked minus leaves every field unchanged; CurrentAmount's initial 0 is only used
			// on the unlocked path after being assigned.
			if(!MinClickDisable) { 
				// Play button's click sound
				SoundManager.instance.StartAudioClickSound();

				decimal PreviousAmount = CurrentChaalAmount;

				if (ChaalDiffrence > 0) {
					PreviousAmount = PreviousAmount - ChaalDiffrence;
					CurrentAmount = PreviousAmount;
					ChaalDiffrence = 0;
				} else {
					CurrentAmount = PreviousAmount / 2;
				}

				CurrentChaalAmount = CurrentAmount;
				ChaalAmountText.text = CommonUtils.getCoinsInWord (CurrentChaalAmount); 
				if(CurrentChaalAmount == MinChaalAmount)
				{
					MinClickDisable = true;
					MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
				}
				if(CurrentChaalAmount < MaxChaalAmount)
				{
					MaxClickDisable = false;
					PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
				}
			}
		}

		public  void ResetCheckboxs()
		{
			ImageCheckChaal.Reset();
			ImageCheckPack.Reset();
			ImageCheckShow.Reset();
		} 

		/// <summary>
		/// Both pre-select boxes are cleared before being shown, so a tick from an earlier turn
		/// does not carry over.
		/// </summary>
		public void EnablePackChaalCheckbox()
		{
			ImageCheckChaal.Reset();
			ImageCheckPack.Reset();
			ImageCheckChaal.ToggleVisibility(true);
			ImageCheckPack.ToggleVisibility(true);

		} 

		public void DisablePackChaalCheckbox()
		{
			ImageCheckChaal.ToggleVisibility(false);
			ImageCheckPack.ToggleVisibility(false);
		}

		public void EnableShowCheckbox()
		{ 
			ImageCheckShow.Reset();
			ImageCheckShow.ToggleVisibility(true); 
		} 

		public void DisableShowCheckbox()
		{ 
			ImageCheckShow.ToggleVisibility(false);
		}

		/// <summary>
		/// The three IsAuto queries report the checkbox ticks, so callers can act for the player
		/// when the turn comes.
		/// </summary>
		public bool IsAutoChaal()
		{
			return ImageCheckChaal.IsChecked();
		}
		public bool IsAutoPack()
		{
			return ImageCheckPack.IsChecked();
		}

		public bool IsAutoShow()
		{
			return ImageCheckShow.IsChecked();
		}

		public void ShowSideShowTo(){
			SideShowToView.SetActive(true);
		}
		public void HideSideShowTo(){
			SideShowToView.SetActive(false);
		}
		public void ShowSideshowFrom(){
			SideShowFromView.SetActive (true);
		}
		public void HideSideShowFrom(){
			SideShowFromView.SetActive (false);
		}

		public void ShowNextGameGuestMessage(){
			NextGameWaitMessageGuest.SetActive (true);
		}
		public void HideNextGameGuestMessage(){
			NextGameWaitMessageGuest.SetActive (false);
		}

		//Show GameType
		public void ShowGameMode(){
			
			// The enum GameType shares its name with the GameType field, so the case labels use
			// the full namespace while GetComponent reads the field. A value not listed leaves the
			// label unchanged.
			GameType gameType = GameController.Instance.TypeOfGame;
			Text Msg = GameType.GetComponent <Text> ();
			switch (gameType) {
			case AssemblyCSharp.GameType.NORMAL_TABLE:
				Msg.text = "Normal";
				break;
			case AssemblyCSharp.GameType.OPEN_TABLE:
				Msg.text = "Open";
				break;
			case AssemblyCSharp.GameType.JOKER_TABLE:
				Msg.text = "Joker";
				break;
			case AssemblyCSharp.GameType.PRIVATE_TABLE:
				Msg.text = "Private";
				break;
			case AssemblyCSharp.GameType.MUFLIS_TABLE:
				Msg.text = "Muflis";
				break;
			case AssemblyCSharp.GameType.AK47_TABLE:
				Msg.text = "AK47";
				break;
			case AssemblyCSharp.GameType.HUKUM:
				Msg.text = "Hukum";
				break;
			}
		}

		// Visibility of wait message
		public void ShowNextGameMessage()
		{
			NextGameMessage.SetActive (true);
		}
		// Hide  wait message
		public void HideNextGameMessage()
		{
			NextGameMessage.SetActive (false);
		}
		public void SetWaitMessage(string message){
			NextGameMessage.gameObject.GetComponent<Text> ().text = message;
		}

		// Image progreess bar for siceshow
		public IEnumerator SideShowProgressTo(){
			for (int i = 0; i <= 10; i++) {
				SideShowToProgress.fillAmount = i / 10f;
				yield return new WaitForSeconds (1);
			}
			this.PostNotification(TableController.SIDE_SHOW_TIME_UP);
		}

		/// <summary>
		/// Same timer for the player who asked for the side show, but it posts nothing when it
		/// ends.
		/// </summary>
		public IEnumerator SideShowProgressFrom(){
			for (int i = 0; i <= 10; i++) {
				SideShowFromProgress.fillAmount = i / 10f;
				yield return new WaitForSeconds (1);
			}
		}

		// --------------------------------- Pot Animation ------------------------
		public void SetPotChipsValue(string Chips) {
			TableChips.text = CommonUtils.getCoinsInWord (Convert.ToDecimal(Chips));
			this.TableChipsValue = Convert.ToDecimal (Chips);
		}

		public void ShowAnimPot(){
			AnimPotPanel.SetActive (true);
			AnimPotPanel_Dealer.SetActive (true);
		}

		/// <summary>
		/// The player's share hides at once, while the dealer's share stays a second longer and
		/// then has its scale reset.
		/// </summary>
		public void HideAnimPot()
		{
			AnimPotPanel.SetActive (false);
			StartCoroutine (HideDealerPot ());
		}
		public IEnumerator HideDealerPot()
		{
			yield return new WaitForSeconds (1);
			AnimPotPanel_Dealer.SetActive (false);
			// AnimatePot shrinks the dealer panel as it moves, so its scale is copied back from
			// the player panel to start the next pot at full size.
			AnimPotPanel_Dealer.transform.localScale = AnimPotPanel.transform.localScale;
		}

		/// <summary>
		/// Sets both pot placeholders at the table pot, showing the player's and the admin's won
		/// chips parsed with invariant culture, then each frame moves them 1000 units per second
		/// toward Dest and the dealer location. The dealer panel also shrinks by 0.4 per second in
		/// x and y.
		/// </summary>
		public IEnumerator AnimatePot(Vector3 Dest,TeenPattiGame Game){
			ShowAnimPot ();
			
			PotPanel.HidePot ();
			AnimPotPanel.transform.position = PotPanel.gameObject.transform.position;
			AnimPotPanel.GetComponent<PotPanelPlaceholder>().setPotValue(CommonUtils.getCoinsInWord (Convert.ToDecimal(Game.PlayerShareWonChip, CultureInfo.InvariantCulture)));

			AnimPotPanel_Dealer.transform.position = PotPanel.gameObject.transform.position;
			AnimPotPanel_Dealer.GetComponent<PotPanelPlaceholder>().setPotValue(CommonUtils.getCoinsInWord (Convert.ToDecimal(Game.AdminShareWonChip, CultureInfo.InvariantCulture)));

			while (true) {
				AnimPotPanel.transform.position = Vector3.MoveTowards (AnimPotPanel.transform.position, Dest, Time.deltaTime * 1000);

				AnimPotPanel_Dealer.transform.position = Vector3.MoveTowards (AnimPotPanel_Dealer.transform.position, DealerSharePot_Location.transform.position, Time.deltaTime * 1000);
				AnimPotPanel_Dealer.transform.localScale = new Vector3( AnimPotPanel_Dealer.transform.localScale.x- (0.4f* Time.deltaTime),
																		AnimPotPanel_Dealer.transform.localScale.y- (0.4f* Time.deltaTime),
																		AnimPotPanel_Dealer.transform.localScale.z);
				
				yield return null;
				// Ends when the player panel is within 2 units of Dest on both x and y, then snaps
				// it there; the dealer panel has no stop test of its own and is hidden by
				// HideAnimPot.
				if (Math.Abs(AnimPotPanel.transform.position.x - Dest.x) <= 2) {
					if (Math.Abs (AnimPotPanel.transform.position.y - Dest.y) <= 2) {
						AnimPotPanel.transform.position = Dest;
						break;
					}
				}

			}
			HideAnimPot ();

		}

		/// <summary>
		/// Counts the pot label up in steps of a tenth of AddValue, one step per frame, then sets
		/// the exact total. For AddValue 100 the step is 10 and i runs 1, 11, up to 91, which is 10
		/// frames adding 100. For AddValue 5 the step is 0.5 over 9 frames adding 4.5, and the
		/// final line corrects it to 5.
		/// </summary>
		public IEnumerator AnimateTextSet(decimal AddValue , bool UpdateFromProperty = true) {
			decimal Total = this.TableChipsValue;
			decimal incrementValue = AddValue/10;
			for (decimal i = 1; i <= AddValue; i += incrementValue)
			{
				Total += incrementValue;
				this.TableChips.text = CommonUtils.getCoinsInWord(Total);
				yield return null;
			}
			Total = TableChipsValue+AddValue;
			// When UpdateFromProperty is set, the total is capped by the PotValue string in the
			// Photon room's custom properties, parsed with invariant culture.
			if (UpdateFromProperty) {
				string Current_PotValue = (String)PhotonNetwork.room.customProperties["PotValue"];
				decimal Actual = Convert.ToDecimal (Current_PotValue, CultureInfo.InvariantCulture);
				if (Total > Actual) {
					Total = Actual;
				}
			}
			this.TableChipsValue = Total;
			this.TableChips.text = CommonUtils.getCoinsInWord(Total);
			PotPanel.startChipsAnimation ();
			SoundManager.instance.StartAudioTurnCoinSound();

		}

		// --------------------------------- Ring Animation ------------------------
		public IEnumerator AllRings(GameObject SourceRing, GameObject TargetRing, bool Infinite = true, int Count = 2) {
			int round = 1;
			while (true) {
				for (int i = 0; i < Rings.Length; i++) {
					if (i == Rings.Length - 1)
						yield return StartCoroutine (RingAnim (Rings [i], SourceRing, TargetRing));
					else
						StartCoroutine (RingAnim (Rings [i], SourceRing, TargetRing));
					yield return new WaitForSeconds (0.1f);
				}
				if (!Infinite && round == Count)
					break;
				round++;
				yield return null;
			}
		}

		/// <summary>
		/// Copies the source ring's place, parent, scale and rotation, then lerps to the target
		/// using elapsed seconds as the fraction, so the flight takes about one second.
		/// </summary>
		private IEnumerator RingAnim(GameObject Ring, GameObject SourceRing, GameObject TargetRing) {
			Vector3 Source = SourceRing.transform.position;
			Vector3 Target = TargetRing.transform.position;
			Ring.transform.position = SourceRing.transform.position;
			Ring.transform.parent = SourceRing.transform.parent;
			Ring.transform.localScale = SourceRing.transform.localScale;
			Ring.transform.localRotation = SourceRing.transform.localRotation;
			float StartTime = Time.time;
			while (true) {
				float Elapsed = Time.time - StartTime;
				Ring.transform.position = Vector3.Lerp (Source, Target, Elapsed);
				// Stops when the ring reaches the target or elapsed time rounds to 1 at one
				// decimal, then snaps it onto the target.
				if (Ring.transform.position == Target || Math.Round (Elapsed, 1) == 1) {
					Ring.transform.position = Target;
					break;
				}
				yield return null;
			}
		}

		// --------------------------------- Hammer Animation ------------------------
		public IEnumerator HammerAnim(GameObject SourceHammer, GameObject TargetHammer) {
			SourceHammer.SetActive (true);
			Vector3 IntialPosition = SourceHammer.transform.position;
			Vector3 Target = TargetHammer.transform.position;
			while (true) {
				SourceHammer.transform.position = Vector3.MoveTowards (SourceHammer.transform.position, Target, Time.deltaTime * 1000);
				if (Math.Abs (SourceHammer.transform.position.x - Target.x) <= 2) {
					if (Math.Abs (SourceHammer.transform.position.y - Target.y) <= 2) {
						SourceHammer.transform.position = Target;
						break;
					}
				}
				yield return null;
			}
			SourceHammer.transform.position = IntialPosition;
			SourceHammer.SetActive (false);
			TargetHammer.SetActive (true);
		}

		// --------------------------------- Diagonal Ring Animation ------------------------
		public IEnumerator DiagonalYelloTranslate(GameObject source, GameObject target, bool infinite = true, int ringsCount = 0) {
			int count = 0;
			while (infinite || count <= ringsCount) {
				StartCoroutine (moveBorderDiagonal (Rings [0], source, target, 1f, 0f));
				yield return new WaitForSeconds (0.0531f);
				StartCoroutine (moveBorderDiagonal (Rings [1], source, target, 0.9f, 10f));
				yield return new WaitForSeconds (0.0531f);
				StartCoroutine (moveBorderDiagonal (Rings [2], source, target, 0.5f, 20f));
				yield return new WaitForSeconds (0.4f);
				count++;
			}
		}

		/// <summary>
		/// Flies one ring from source to target in 0.4 seconds, with progress rising at 2.5 per
		/// second, and reads the target each frame so a moving target is followed. The ring is
		/// parented to this controller's object, and each frame turns it by angle degrees.
		/// </summary>
		private IEnumerator moveBorderDiagonal(GameObject ring, GameObject source, GameObject target, float alpha, float angle) {
			Transform targetTransform = target.transform;
			ring.transform.position = source.transform.position;
			ring.transform.rotation = source.transform.rotation;
			// With worldPositionStays false the ring keeps its local values under the new parent,
			// so the world position set just above can shift; the first Lerp assignment in the
			// loop puts it back on the path.
			ring.transform.SetParent (gameObject.transform, false);
			Image ringImage = ring.GetComponent<Image> ();
			Color color = ringImage.color;
			color.a = alpha;
			ringImage.color = color;
			float duration = 0.4f;
			float progress = 0f;
			float rate = 1f / duration;
			while (progress < 1f) {
				progress += Time.deltaTime * rate;
				ring.transform.position = Vector3.Lerp (source.transform.position, targetTransform.position, progress);
				ring.transform.Rotate (0f, 0f, -angle);
				yield return null;
			}
			if (angle == 0f)
				yield return new WaitForSeconds (0.1131f);
		}
	}
}
