/*
 * Starts the game from a save and a loopback server, then checks the newsletter flow end to end.
 * The stored subscriber address is posted with the player id. The reward popup then shows and pays
 * out once. The menu button opens a sign-up address whose token is Base64 text. Console output is
 * read back to find the analytics lines and the opened URL.
 */
using System;
using System.Linq;
using System.Text;
using MelleVel.Scenes.Game;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.Newsletter;
using MelleVel.Settings;
using MelleVel.State;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	/// <summary>
	/// The stored subscriber is sent to the server, then the reward is claimed once; the menu
	/// button opens the sign-up URL with the Base64 token.
	/// </summary>
	public class NewsletterTests : LoopbackGameTest
	{

		[Fact]
		public void StoredSubscriberIsSentAndTheRewardIsGivenOnce()
		{
			Server.Replies["players/newsletter/assign"] = (200, "{\"email\": \"reader@example.com\"}");
			GameStart.Run("{ \"playerID\": \"p1\", \"newsletterPlayerID\": \"reader@example.com\", \"money\": 100 }");
			var popup = GameStart.Get<GamePopupManager>().NewsletterRewardPopup;
			// The popup appears only after the assign request is answered, so frames run in real
			// time until it becomes active.
			Loopback.RunUntil(() => popup.IsActiveInHierarchy);
			var sent = Server.Received.Single(r => r.Path == "players/newsletter/assign").Body;
			Assert.Equal(("reader@example.com", "p1"), ((string)sent["email"], (string)sent["playerID"]));
			Assert.Equal("5K", popup.IconText.text);

			var players = GameStart.Get<PlayerStateManager>();
			popup.OnClaimClicked();
			Engine.Run(0.5f);
			Assert.False(popup.IsActiveInHierarchy);
			Assert.True(players.State.NewsletterRewardAwarded);
			// The claim adds the 5000 shown as "5K" to the saved 100, giving 5100.
			Assert.Equal(5100, players.State.Money.Value.ToDouble());
			Assert.Contains("Analytics Newsletter Reward Received", Output.ToString());
		}

		[Fact]
		public void MenuButtonShowsTheRewardAndOpensTheUrlWithTheToken()
		{
			GameStart.Run("{ \"playerID\": \"p1\" }");
			var button = GameStart.Find<NewsletterMenuButtonController>();
			GameStart.Get<GameScene>().ToggleGeneralMenu();
			Assert.True(button.ContainerNewsletterButton.activeInHierarchy);
			Assert.Equal("5K", button.TextCaption.text);

			button.OnButtonClicked();
			Assert.False(button.gameObject.activeInHierarchy);
			string url = Output.ToString().Split('\n').Single(l => l.StartsWith("OpenURL ")).Trim();
			Assert.StartsWith("OpenURL https://newsletter.example/signup?token=", url);
			// The first '=' in the line ends the token parameter name, and Base64 padding sits
			// only at the end of the token, so the substring keeps that padding.
			string link = Encoding.UTF8.GetString(Convert.FromBase64String(url.Substring(url.IndexOf('=') + 1)));
			Assert.Equal("http://127.0.0.1:5170/link/?link=" + Uri.EscapeDataString("http://127.0.0.1:5170/newsletter?playerID=p1"), link);

			// Turning the setting off after the button was shown checks that Refresh hides the
			// container again; activeSelf is read because it is the container's own flag that
			// changes.
			GameStart.Get<GameSettingsManager>().Setting.Defaults.NewsletterEnableMain = false;
			button.Refresh();
			Assert.False(button.ContainerNewsletterButton.activeSelf);
		}
	}
}
