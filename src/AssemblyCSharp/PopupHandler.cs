/*
 * Acts as the root overlay for the game's popups. Each show method activates this object, then one
 * child canvas or object, and closing deactivates the root. Some popups are opened by direct
 * calls; others are reached through named notifications that OnEnable subscribes to and OnDisable
 * unsubscribes from. Most show and close paths play the click sound first. The store path asks
 * GameController for buy plans for the current platform and app version before it shows the buy
 * canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;


namespace AssemblyCSharp
{
		public class PopupHandler: MonoBehaviour
		{
				/// <summary>
				/// Notification name that, like HideMainOverlay, routes to CloseOverlay.
				/// </summary>
				public static readonly string CLOSE_OVERLAY = "PopupHandler.close";
				public const string HideMainOverlay = "HideMainOverlay";
				public const string ShowAboutUsPopup = "ShowAboutUsPopup";
				public const string ShowSupportUsPopup = "ShowSupportUsPopup";
				public const string ShowStorePopup = "ShowStorePopup";
				public const string ShowSettingPopups = "ShowSettingPopup";
				public const string IapErrorMessage = "IapErrorMessage";
				// popup handler
				public Canvas MenuPopup;
				public MenuPopup MenuPopupInstance;

				public Canvas ChatPopup;
				public ChatPopup ChatPopupInstance;

				public Canvas	InformationPopup;
				public InfoPopup InformationPopupInstance;

				public Canvas	SettingPopup;
				public SettingsPopup SettingPopupInstance;

				public Canvas AboutPopup;
				public AboutUsPopup AboutUsPopup;

				public Canvas SupportPopup;
				public SupportPopup SupportUsPopup;

				public Canvas BuyPopup;
				public BuyPopup BuyPopupScript;

				public GameObject MessagePopupObject;
				public MessagePopupScript MessagePopup;

				public GameObject BotNotAvailabelPopup;
				public BotNotAvailablePopupScript BotNotAvailablePopupScript;


				/// <summary>
				/// Unity calls this each time the object becomes active, so these notifications are
				/// handled only while the overlay is shown. CloseOverlay, by deactivating this
				/// object, also removes them through OnDisable.
				/// </summary>
				void OnEnable ()
				{
						this.AddObserver (CloseOverlay, CLOSE_OVERLAY);
						this.AddObserver (CloseOverlay, HideMainOverlay);
						this.AddObserver (ShowAboutPopup, ShowAboutUsPopup);
						this.AddObserver (ShowSupportPopup, ShowSupportUsPopup);
						this.AddObserver (MenuBuyPopup, ShowStorePopup);
						this.AddObserver (MenuSettingPopup, ShowSettingPopups);
						this.AddObserver (ShowMessagePopupIap, IapErrorMessage);
				}

				/// <summary>
				/// Must mirror OnEnable pair for pair, or a disabled handler would stay registered.
				/// </summary>
				void OnDisable ()
				{
						this.RemoveObserver (CloseOverlay, CLOSE_OVERLAY);
						this.RemoveObserver (CloseOverlay, HideMainOverlay);
						this.RemoveObserver (ShowAboutPopup, ShowAboutUsPopup);
						this.RemoveObserver (ShowSupportPopup, ShowSupportUsPopup);
						this.RemoveObserver (MenuBuyPopup, ShowStorePopup);
						this.RemoveObserver (MenuSettingPopup, ShowSettingPopups);
						this.RemoveObserver (ShowMessagePopupIap, IapErrorMessage);
				}
				
				/// <summary>
				/// Only the root is deactivated. Child canvases keep their own active state, so a
				/// child left active reappears the next time any show method activates the root.
				/// </summary>
				public void CloseOverlay (object sender, object args)
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (false);
				}

				public void MenuSettingPopup (object sender, object args)
				{
						ShowSettingPopup ();
				}

				/// <summary>
				/// Platform is "Android" or "iOs", and empty on any other runtime such as the
				/// editor. The plan request is issued before the buy canvas is shown.
				/// </summary>
				public void MenuBuyPopup (object sender, object args)
				{
						string Version = Application.version;
						string Platform = string.Empty;
						if (Application.platform == RuntimePlatform.Android)
						{
								Platform = "Android";
						} else if (Application.platform == RuntimePlatform.IPhonePlayer)
						{
								Platform = "iOs";
						}
						GameController.Instance.GetBuyPlane (Platform, Version);
						ShowBuyPopup ();
				}

				/// <summary>
				/// The switch-table option is disabled after the menu canvas is active.
				/// </summary>
				public void ShowMenuPopup (bool DisableSwitchTable)
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						MenuPopup.gameObject.SetActive (true);
						if (DisableSwitchTable)
						{
								MenuPopupInstance.DisableSwitchTable ();
						}
				}

				/// <summary>
				/// Unlike the other show methods, this plays no click sound.
				/// </summary>
				public void ShowChatPopup ()
				{
						gameObject.SetActive (true);
						ChatPopup.gameObject.SetActive (true);
				}
				
				public void ShowInformationPopup (GameType Type)
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						// Values are filled in before the canvas becomes visible.
						InformationPopupInstance.SetValues ();
						InformationPopup.gameObject.SetActive (true);
				}
				
				public void ShowSettingPopup ()
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						SettingPopup.gameObject.SetActive (true);
				}

				public void ShowBuyPopup ()
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						BuyPopup.gameObject.SetActive (true);
				}

				public void ShowAboutPopup (object sender, object args)
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						AboutPopup.gameObject.SetActive (true);
				}

				public void ShowSupportPopup (object sender, object args)
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (true);
						SupportPopup.gameObject.SetActive (true);
				}

				/// <summary>
				/// Deactivates the root as well as the buy canvas, which also triggers OnDisable.
				/// </summary>
				public void hideBuyPopup ()
				{
						SoundManager.instance.StartAudioClickSound ();
						gameObject.SetActive (false);
						BuyPopup.gameObject.SetActive (false);
				}

				/// <summary>
				/// Text is set before Show is called.
				/// </summary>
				public void ShowMessagePopup (string Message)
				{
						gameObject.SetActive (true);
						MessagePopupObject.SetActive (true);
						MessagePopup.SetMessage (Message);
						MessagePopup.Show ();
				}

				/// <summary>
				/// hideBuyPopup deactivates the root and ShowMessagePopup reactivates it, so the
				/// notification subscriptions are removed and added again during this call.
				/// </summary>
				public void ShowMessagePopupIap (object sender, object args)
				{
				 		hideBuyPopup();
						ShowMessagePopup ("Please download original APK from Play Store");
				}

				/// <summary>
				/// Plays no click sound.
				/// </summary>
				public void ShowBotNotAvailablePopup ()
				{
						gameObject.SetActive (true);
						BotNotAvailabelPopup.gameObject.SetActive (true);
				}

							
		}
}
