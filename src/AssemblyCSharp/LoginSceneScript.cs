/*
 * Drives the login screen: it offers guest and Facebook login, keeps trying to reconnect to Photon
 * until the connection is ready, and polls for common data until a sign-up benefit notification
 * arrives. Start attaches the scene to the shared game controller, starts the bonus poll and the
 * reconnect loop, and wires both buttons. The controller later calls back through the overridden
 * BaseScene methods. A successful login hides the progress overlay and loads the next scene. An
 * already-logged-in notification hides the overlay and can show the server's logout message.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using JsonData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class LoginSceneScript : BaseScene
	{
		public Button GuestLoginButton;
		public Button FacebookLoginButton;
		public LoginOverlay OverlayInstance;
		public QuitPopupOverlay _QuitPopupOverlay;
		public FBController FBController;
		public Text BenefitText;
		public Text MessageText;
		/// <summary>
		/// Set when the sign-up benefit notification arrives; it ends the GetBonus polling loop.
		/// </summary>
		public bool isDefaultData;
		public const string SignUpBenefit = "SignUpBenefit";
		public const string GetChatMessage = "GetChatMessage";
		public const string Alreadylogin= "Alreadylogin";

		IGameController GameControllerInstance;
		Coroutine ReconnectCoroutine;

		private void Awake ()
		{
			FBController = new FBController ();
			FBController.init ();
		}
		void Update(){
			if (Input.GetKeyDown (KeyCode.Escape)) {
				_QuitPopupOverlay.ShowPopup ();
			}
		}

		/// <summary>
		/// Observers are added on enable and removed on disable in matching pairs, so a disabled
		/// scene gets neither benefit nor already-login notifications.
		/// </summary>
		void OnEnable ()
		{
			NotificationExtensions.AddObserver (this, GetSignupBenefit, SignUpBenefit);
			NotificationExtensions.AddObserver (this, UserAlreadyLogin, Alreadylogin);
		}

		void OnDisable ()
		{
			NotificationExtensions.RemoveObserver (this, GetSignupBenefit, SignUpBenefit);
			NotificationExtensions.RemoveObserver (this, UserAlreadyLogin, Alreadylogin);
		}

		void Start ()
		{
			// This is a global Unity setting, so it stays in force after this scene is left.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			MessageText.text = string.Empty;
			GameControllerInstance = GameController.Instance;
			GameControllerInstance.AttachScene (this);
			StartCoroutine (GetBonus ());
			GuestLoginButton.onClick.AddListener (delegate {
				SoundManager.instance.StartAudioClickSound ();
				OverlayInstance.ShowProgres ();
				GameControllerInstance.GuestLogin ();
			});
			FacebookLoginButton.onClick.AddListener (FacebookLogin);
			CheckForConnection ();
		}
		/// <summary>
		/// Coming back from the background restarts the reconnect loop, so a connection lost while
		/// paused is brought back.
		/// </summary>
		void OnApplicationPause (bool IsPause)
		{
			if (!IsPause)
				CheckForConnection ();
		}
		void OnDestroy ()
		{
		}

		public void FacebookLogin ()
		{
			SoundManager.instance.StartAudioClickSound ();
			FBController.StartFacebookLogin (delegate(string FacebookId,string UserName,string Email,string ProfilePic) {
				OverlayInstance.ShowProgres ();
				GameControllerInstance.FacebookLogin (FacebookId,UserName,Email,ProfilePic);
			} , delegate() {

			});
		}

		void CheckForConnection ()
		{
			// Stopping the previous loop first keeps at most one reconnect coroutine running.
			if (ReconnectCoroutine != null) {
				StopCoroutine (ReconnectCoroutine);
			}
			ReconnectCoroutine = StartCoroutine (ReconnectPhoton ());
		}
		
		public IEnumerator ReconnectPhoton ()
		{
			yield return null;
			OverlayInstance.ShowProgress ("Reconnecting to server....");
			// Reconnect is retried every 10 seconds with no limit; once connected, the overlay is
			// hidden and common data is requested.
			while (!PhotonNetwork.connectedAndReady) {
				PhotonNetwork.Reconnect ();
				yield return new WaitForSeconds (10);
			}
			OverlayInstance.HideProgress ();
			GameController.Instance.GetCommonData ();
		}
		void LoadNextScene(){
			SceneManager.LoadScene ("choose_scene");
		}
		public override void ServerConnected ()
		{
			
		}

		public override void ServerDisconnected ()
		{
			CheckForConnection ();
		}

		public override void LoginSuccessfully ()
		{
			OverlayInstance.HideProgress ();
			LoadNextScene ();
		}
		public void GetSignupBenefit (object sender, object args)
		{
			isDefaultData = true;
			SetDefaultData ();
		}
		public void SetDefaultData ()
		{
			JsonUtils.CommonUserDataPojo Response = PlayerConfig.GetCommonData ();
			// Only the first entry is read, so the array must hold at least one element.
			JsonUtils.SignUpBenefit[ ] SignUpBenefit = Response.signupbenefit;			
			string title = "Get " + CommonUtils.FormatScore (SignUpBenefit [ 0 ].FacebookPoint) + " Chips reward";
			BenefitText.text = title;
		}

		public IEnumerator GetBonus(){
			yield return null;
			// While not connected this yields every frame; while connected it requests common data
			// at most once every 5 seconds, until isDefaultData is set.
			while (!isDefaultData) {
				if (PhotonNetwork.connectedAndReady) {
					GameController.Instance.GetCommonData ();
					yield return new WaitForSeconds (5);
				}
				yield return null;
			}
		}
		public void UserAlreadyLogin(object sender,object args){
			OverlayInstance.HideProgress ();
			// The notification payload must be a UserPojo. The overlay is hidden in every case,
			// but the message appears only when AlreadyPlaying is true.
			JsonUtils.UserPojo Data = (JsonUtils.UserPojo)args;
			if (Data.AlreadyPlaying) {
				MessageText.text = Data.LogoutMsg;
			}
		}
	}
}
