/*
 * Tests observer notifications, the table footer's chaal amount and auto-play checkboxes, player
 * data kept across a reset, and compact coin text, all on the EngineTest base class. Table builds
 * the table scene, runs one Engine.Step, then shows the footer, chaal and pack buttons, and the
 * tests then drive it with Engine.Click on object names. Most assertions compare a whole sequence
 * of results, so the order of clicks and outputs matters.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AssemblyCSharp.Tests
{
	public class GroundTests : EngineTest
	{
		[Fact]
		public void NotificationsReachEveryObserverOfTheNameUntilRemoved ()
		{
			List<string> heard = new List<string> ();
			System.Action<object, object> first = (sender, args) => heard.Add ("first " + args);
			System.Action<object, object> second = (sender, args) => heard.Add ("second " + sender);
			this.AddObserver (first, "Ping");
			NotificationExtensions.AddObserver (this, second, "Ping");
			this.AddObserver (first, "Other");

			this.PostNotification ("Ping", "42");
			this.RemoveObserver (first, "Ping");
			// With first removed from Ping, only second hears this post, which carries the string
			// "me" as sender; first's Other subscription is never posted.
			NotificationExtensions.PostNotification ("me", "Ping");

			Assert.Equal (new[] { "first 42", "second " + this, "second me" }, heard);
		}

		static TableController Table ()
		{
			TableController table = TableScene.Build ();
			Engine.Step ();
			// One Step runs first, and the footer, chaal and pack buttons are then shown so the
			// tests can click them by name.
			table.ShowFooterview ();
			table.ShowChaalButton ();
			table.ShowPackButton ();
			return table;
		}

		[Fact]
		public void PlusDoublesToTheCapAndMinusUndoesTheCappedStepThenHalvesToTheMinimum ()
		{
			TableController table = Table ();
			// As the results show, 100 is the cap, 20 the minimum and 20 the start. Plus doubles
			// 20 to 40 and then 80, and the next step is cut to 100, which greys the plus sprite.
			// Minus first goes back to 80, then halves to 40 and 20, and greys at the minimum.
			table.ShowChaalAmountView (100, 20, 20);
			Image plus = table.PlusAmountButton.GetComponent<Image> (), minus = table.MinusAmountButton.GetComponent<Image> ();
			List<string> seen = new List<string> ();
			foreach (string button in new[] { "PlusAmountButton", "PlusAmountButton", "PlusAmountButton", "PlusAmountButton", "MinusAmountButton", "MinusAmountButton", "MinusAmountButton", "MinusAmountButton" }) {
				Engine.Click (button);
				// Each step records the amount text and both sprite names, so both the value and
				// the greyed state are checked after every click.
				seen.Add (table.ChaalAmountText.text + " " + plus.sprite.name + " " + minus.sprite.name);
			}
			Assert.Equal (new[] {
				"40 plus minus", "80 plus minus", "100 plus_grey minus", "100 plus_grey minus",
				"80 plus minus", "40 plus minus", "20 plus minus_grey", "20 plus minus_grey"
			}, seen);
		}

		[Fact]
		public void ChaalButtonPostsTheAmountOrTicksItsAutoPlayBoxExclusiveOfPack ()
		{
			TableController table = Table ();
			table.ShowChaalAmountView (100, 20, 40);
			List<object> posted = new List<object> ();
			this.AddObserver ((sender, args) => posted.Add (args), TableController.CHAAL_BUTTON_CLICK);
			// With the checkbox disabled, a chaal click posts its amount as a string. Once it is
			// enabled, clicks tick the auto-play boxes instead and post nothing, and ticking chaal
			// unticks pack.
			table.DisablePackChaalCheckbox ();
			Engine.Click ("ChaalButton");

			table.EnablePackChaalCheckbox ();
			Engine.Click ("PackButton");
			bool packTicked = table.IsAutoPack ();
			Engine.Click ("ChaalButton");

			Assert.Equal (new object[] { "40" }, posted);
			Assert.True (packTicked);
			Assert.True (table.IsAutoChaal ());
			Assert.False (table.IsAutoPack ());
		}

		[Fact]
		public void PlayerConfigKeepsThePlayerAcrossANewLoad ()
		{
			Assert.Equal (string.Empty, PlayerConfig.GetPlayerData ().UserID);
			PlayerConfig.SavePlayerData (new PlayerDataModel { UserID = "7", UserName = "Asha", SessionKey = "k" });

			// Reset falls between the save and the read, so the asserted values must come back
			// through PlayerConfig rather than from the model object passed to it.
			Engine.Reset ();

			PlayerDataModel loaded = PlayerConfig.GetPlayerData ();
			Assert.Equal (new[] { "7", "Asha", "k" }, new[] { loaded.UserID, loaded.UserName, loaded.SessionKey });
		}

		[Theory]
		[InlineData (950, "950")]
		[InlineData (1550, "1.55K")]
		[InlineData (2500000, "2.5M")]
		[InlineData (3000000000, "3B")]
		[InlineData (-1500, "-1.5K")]
		public void CoinsInWordCompactsByThousands (decimal coins, string expected)
		{
			// In the rows, 1550 gives 1.55K, 2500000 gives 2.5M, 3000000000 gives 3B with no
			// decimals, and -1500 keeps its sign as -1.5K; 950 stays as plain digits.
			Assert.Equal (expected, CommonUtils.getCoinsInWord (coins));
		}
	}
}
