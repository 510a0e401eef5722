// Builds the table scene's popups as the engine's scene file would: the PopupHandler overlay with its
// popups, the boot amount popup with its list, an EventMessagePopup, and the buttons that open them.
using System;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	public static class PopupScene
	{
		public static void Build (GameObject canvas, TableController table)
		{
			// The overlay starts inactive and so does each popup under it, so nothing on it shows
			// until a button below activates it.
			GameObject overlay = Child (canvas, "PopupHandler");
			overlay.SetActive (false);
			PopupHandler handler = overlay.AddComponent<PopupHandler> ();

			// Popup hands back the script and, through the out parameter, writes the popup's
			// Canvas straight into the handler field; the lambda picks what CloseButton calls, so
			// p => p.Close wires it to menu.Close.
			MenuPopup menu = Popup<MenuPopup> (overlay, "MenuPopup", out handler.MenuPopup, p => p.Close);
			handler.MenuPopupInstance = menu;
			// Each menu entry passes a different PopupHandler member to menu.Open, so all four
			// buttons share one opening path.
			Button (menu.gameObject, "AboutButton", "About", () => menu.Open (PopupHandler.ShowAboutUsPopup));
			Button (menu.gameObject, "SupportButton", "Support", () => menu.Open (PopupHandler.ShowSupportUsPopup));
			Button (menu.gameObject, "StoreButton", "Store", () => menu.Open (PopupHandler.ShowStorePopup));
			Button (menu.gameObject, "SettingsButton", "Settings", () => menu.Open (PopupHandler.ShowSettingPopups));
			// A null click adds no listener, so SwitchTableButton is only stored on the menu here.
			menu.SwitchTableButton = Button (menu.gameObject, "SwitchTableButton", "Switch Table", null);

			handler.ChatPopupInstance = Popup<ChatPopup> (overlay, "ChatPopup", out handler.ChatPopup, p => p.Close);
			// InfoPopup keeps the TableController and six empty labels found by their names
			// TableType through MaxPot.
			InfoPopup info = Popup<InfoPopup> (overlay, "InformationPopup", out handler.InformationPopup, p => p.Close);
			handler.InformationPopupInstance = info;
			info.Table = table;
			info.TableTypeText = Text (info.gameObject, "TableType");
			info.RoomNameText = Text (info.gameObject, "RoomName");
			info.BootText = Text (info.gameObject, "Boot");
			info.MaxBlindText = Text (info.gameObject, "MaxBlind");
			info.MaxChaalText = Text (info.gameObject, "MaxChaal");
			info.MaxPotText = Text (info.gameObject, "MaxPot");
			handler.SettingPopupInstance = Popup<SettingsPopup> (overlay, "SettingPopup", out handler.SettingPopup, p => p.Close);
			handler.AboutUsPopup = Popup<AboutUsPopup> (overlay, "AboutPopup", out handler.AboutPopup, p => p.Close);
			handler.SupportUsPopup = Popup<SupportPopup> (overlay, "SupportPopup", out handler.SupportPopup, p => p.Close);
			// BuyPopup has no Close of its own, so its close button calls handler.hideBuyPopup and
			// the lambda ignores its argument.
			handler.BuyPopupScript = Popup<BuyPopup> (overlay, "BuyPopup", out handler.BuyPopup, p => handler.hideBuyPopup);

			// With a null close no CloseButton is made and the Canvas is discarded; the OK button
			// added next is this popup's only way to call Close.
			MessagePopupScript message = Popup<MessagePopupScript> (overlay, "MessagePopup", out _, null);
			Button (message.gameObject, "MessageOkButton", "OK", message.Close);
			message.MessageText = Text (message.gameObject, "MessageText");
			// The handler keeps both the message popup's GameObject and its script.
			handler.MessagePopupObject = message.gameObject;
			handler.MessagePopup = message;
			BotNotAvailablePopupScript bot = Popup<BotNotAvailablePopupScript> (overlay, "BotNotAvailablePopup", out _, p => p.Close);
			handler.BotNotAvailabelPopup = bot.gameObject;
			handler.BotNotAvailablePopupScript = bot;

			BootAmountPopup boot = BuildBootAmountPopup (overlay);
			// TableScene.Build wires the footer's ChatButton before calling this method, so the
			// reference is already set here.
			table.ChatButton.onClick.AddListener (handler.ShowChatPopup);
			Button (canvas, "MenuButton", "Menu", () => handler.ShowMenuPopup (false));
			// GameController.Instance.TypeOfGame is read at click time, so the Info popup reflects
			// whatever table was joined after the build.
			Button (canvas, "InfoButton", "Info", () => handler.ShowInformationPopup (GameController.Instance.TypeOfGame));
			// The boot amount popup lives under the inactive overlay, so the overlay is activated
			// first; in Unity a child of an inactive parent stays hidden.
			Button (canvas, "BootAmountButton", "Boot Amount", () => {
				overlay.SetActive (true);
				boot.ShowSettingPopup ();
			});

			// Only this parent starts inactive; the popup child is active, so activating the
			// parent is enough to show it.
			GameObject eventParent = Child (canvas, "EventMessage");
			eventParent.SetActive (false);
			EventMessagePopup eventPopup = Child (eventParent, "EventMessagePopup").AddComponent<EventMessagePopup> ();
			// No listener is given, so the OK button only gets stored on EventMessagePopup here.
			eventPopup.OkButton = Button (eventPopup.gameObject, "EventOkButton", "OK", null);
			eventPopup.Message = Text (eventPopup.gameObject, "EventMessageText");
		}

		/// <summary>
		/// The boot amount popup: slider with its tape, OK and close, and the boot amount list. The
		/// prefabs sit, active, under an inactive holder, so their clones are shown.
		/// </summary>
		static BootAmountPopup BuildBootAmountPopup (GameObject overlay)
		{
			// The popup root starts hidden and is shown through ShowSettingPopup.
			GameObject root = Child (overlay, "BootAmountPopup");
			root.SetActive (false);
			BootAmountPopup boot = root.AddComponent<BootAmountPopup> ();
			boot.btnClose = Button (root, "CloseButton", "Close", null);
			boot.ButtonOk = Button (root, "BootAmountOkButton", "OK", null);
			boot.Text_BootAmount = Text (root, "BootAmountText");
			boot.SelectionSlider = Child (root, "BootAmountSlider").AddComponent<Slider> ();
			// Letting go of the slider calls SliderButtonUp.
			boot.SelectionSlider.onPointerUp.AddListener (boot.SliderButtonUp);
			boot.SliderHandle = Child (boot.SelectionSlider.gameObject, "SliderHandle");
			boot.ScalBarParent = Child (root, "ScaleBar");
			GameObject prefabs = Child (root, "Prefabs");
			prefabs.SetActive (false);
			boot.MeasurementTape = Child (prefabs, "Tick");
			// The TickValue label is not stored; it is reached only as a child of the tick.
			Text (boot.MeasurementTape, "TickValue");

			BootAmountSetter list = Child (root, "BootAmountList").AddComponent<BootAmountSetter> ();
			list.CellPrefab = Child (prefabs, "BootAmountCell");
			// The cell's texts and Enter button are set on the prefab itself, so every copy starts
			// with these references.
			BootAmountHandler cell = list.CellPrefab.AddComponent<BootAmountHandler> ();
			cell.TxtBootAmount = Text (list.CellPrefab, "CellBootAmount");
			cell.TxtMaxLimitAmount = Text (list.CellPrefab, "CellMaxLimit");
			cell.BtnEnter = Button (list.CellPrefab, "EnterButton", "Enter", null);
			return boot;
		}

		/// <summary>
		/// Makes an inactive popup with its own Canvas and a script of type T; a null close means
		/// no CloseButton.
		/// </summary>
		static T Popup<T> (GameObject overlay, string name, out Canvas canvas, Func<T, UnityAction> close) where T : MonoBehaviour
		{
			GameObject popup = Child (overlay, name);
			popup.SetActive (false);
			canvas = popup.AddComponent<Canvas> ();
			T script = popup.AddComponent<T> ();
			// close(script) runs here at build time, so the button's delegate is bound to this
			// very instance.
			if (close != null)
				Button (popup, "CloseButton", "Close", close (script));
			return script;
		}

		/// <summary>
		/// Always an active child at the parent's origin.
		/// </summary>
		static GameObject Child (GameObject parent, string name)
		{
			return SceneParts.Add (parent, name);
		}

		/// <summary>
		/// Wraps SceneParts.Button and adds the click listener only when one is given.
		/// </summary>
		static Button Button (GameObject parent, string name, string label, UnityAction click)
		{
			Button button = SceneParts.Button (parent, name, label);
			if (click != null)
				button.onClick.AddListener (click);
			return button;
		}

		/// <summary>
		/// An empty label whose text the popup's script fills in.
		/// </summary>
		static Text Text (GameObject parent, string name)
		{
			return SceneParts.Label (parent, name, string.Empty);
		}
	}
}
