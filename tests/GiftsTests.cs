/*
 * Runs the gift flow end to end on a booted game whose FB file holds the player, two friends and
 * two app requests. The inbox rows come from the requests, and accepting one counts it and removes
 * it from the file. Sending starts a per-friend wait and is recorded in the file, and deleting a
 * friend asks first and then hides them. Going offline swaps the popup for the must-be-online
 * popup. The leaderboard row's avatar fallback and the merge of file friends into a saved list are
 * checked as well.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using MelleVel.Achievement;
using MelleVel.Facebook;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.Gift;
using MelleVel.State;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	public class GiftsTests : IDisposable
	{
		/// <summary>
		/// One "from" entry per request; the friend IDs 2001 and 2002 tie each request to a name in
		/// the friends list.
		/// </summary>
		const string FacebookFile = "{\"me\":{\"id\":\"1000\",\"name\":\"Sam\"}," +
			"\"friends\":[{\"id\":\"2001\",\"name\":\"Ann\"},{\"id\":\"2002\",\"name\":\"Bob\"}]," +
			"\"apprequests\":[{\"id\":\"req-1\",\"from\":{\"id\":\"2001\",\"name\":\"Ann\"}},{\"id\":\"req-2\",\"from\":{\"id\":\"2002\",\"name\":\"Bob\"}}]}";

		public GiftsTests()
		{
			// Reachability is static, and one test turns it off, so it is set at the start and
			// again in Dispose.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// The file has to exist before bootup, because startup is what reads the friends and
			// requests from it.
			GameStart.Run(seconds: 1, beforeBootup: () => File.WriteAllText(FB.FilePath, FacebookFile));
		}

		public void Dispose()
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		static GiftPopup OpenPopup()
		{
			GiftPopup popup = BootupScene.Container.Resolve<GamePopupManager>().GiftPopup;
			popup.Show();
			// One short engine run lets the shown popup fill its lists before the rows are read.
			Engine.Run(0.1f);
			return popup;
		}

		static T[] Rows<T>(ListElements list) where T : GiftItem
		{
			// Only active items count, since rows for removed entries stay in ItemsCollection but
			// are hidden; Cast throws if an active item is not a T.
			return list.ItemsCollection.Where(x => x.gameObject.activeSelf).Cast<T>().ToArray();
		}

		static PlayerState State
		{
			get { return BootupScene.Container.Resolve<PlayerStateManager>().State; }
		}

		static string FileText
		{
			get { return File.ReadAllText(FB.FilePath); }
		}

		[Fact]
		public void TheInboxListsRequestsAndAcceptingOneCountsAndDeletesIt()
		{
			GiftPopup popup = OpenPopup();
			ReceiveGiftItem[] rows = Rows<ReceiveGiftItem>(popup.Inbox);
			Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(x => x.Name.text));
			Assert.Equal("req-1", rows[0].ItemID);

			rows[0].Trigger_Clicked();
			Assert.Equal(1, State.TotalGiftsReceived);
			Assert.Equal(1, BootupScene.Container.Resolve<AchievementManager>().Processor.GiftsReceived);
			Assert.Equal(new[] { "Bob" }, Rows<ReceiveGiftItem>(popup.Inbox).Select(x => x.Name.text));
			// The accepted request is gone from the file while the other one is kept.
			Assert.DoesNotContain("req-1", FileText);
			Assert.Contains("req-2", FileText);
		}

		[Fact]
		public void SendingStartsTheFriendsWaitAndSendAllSendsToTheOthers()
		{
			GiftPopup popup = OpenPopup();
			popup.OnSwitchToSend();
			Engine.Run(0.1f);
			SendGiftItem[] rows = Rows<SendGiftItem>(popup.Send);
			Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(x => x.Name.text));
			Assert.All(rows, x => Assert.True(x.SendButton.gameObject.activeInHierarchy));

			rows[0].Trigger_Clicked();
			// After about a second of running, the disabled button's countdown reads just under a
			// full 24 hours, hence the "23:59:5" prefix.
			Engine.Run(1.1f);
			Assert.False(rows[0].SendButton.gameObject.activeInHierarchy);
			Assert.StartsWith("23:59:5", rows[0].SendButtonDisabledTimeLeft.text);
			Assert.Equal(1, State.TotalGiftsSent);

			popup.OnSendAllButtonClicked();
			Engine.Run(1.1f);
			// Send all reaches Bob, who then can no longer be sent to, and Ann is not sent to
			// twice, so the total is 2.
			Assert.False(rows[1].CanSendTo);
			Assert.Equal(2, State.TotalGiftsSent);
			// Splitting on "to" yields one piece more than the number of matches, so 2 means two
			// sent requests were written.
			Assert.Equal(2, FileText.Split("\"to\"").Length - 1);
			Assert.All(State.Friends.Friends, x => Assert.NotNull(x.LastGiftSent));
		}

		[Fact]
		public void DeleteAsksThenHidesTheFriendAndGoingOfflineShowsMustBeOnline()
		{
			GiftPopup popup = OpenPopup();
			popup.OnSwitchToSend();
			Engine.Run(0.1f);
			SendGiftItem bob = Rows<SendGiftItem>(popup.Send)[1];
			// The first click only shows the confirmation and leaves the friend undeleted.
			bob.DeleteClicked();
			Assert.True(bob.DeleteUserContent.activeSelf);
			Assert.False(bob.Friend.StatusDeleted);
			bob.DeleteConfirmClicked();
			Assert.Equal(new[] { "Ann" }, Rows<SendGiftItem>(popup.Send).Select(x => x.Name.text));
			Assert.True(State.Friends.GetFriendByID("2002").StatusDeleted);

			Application.internetReachability = NetworkReachability.NotReachable;
			// The loss of connection is picked up on the next engine run.
			Engine.Run(0.1f);
			Assert.False(popup.gameObject.activeSelf);
			Assert.True(BootupScene.Container.Resolve<GamePopupManager>().MustBeOnlinePopup.gameObject.activeSelf);
		}

		[Fact]
		public void TheLeaderboardRowShowsTheDefaultPictureUntilTheAvatarLoads()
		{
			TournamentLeaderboardRow row = new GameObject("Row").AddComponent<TournamentLeaderboardRow>();
			row.DefaultProfilePictures = new[] { new Sprite { name = "a" }, new Sprite { name = "b" } };
			FacebookManager facebook = new FacebookManager();
			RectTransform picture = row.ProfilePicture.GetComponent<RectTransform>();

			// Picture ID "-" with user "999" gives the fallback: a black tint, one of the two
			// default sprites chosen by the hash of "-" modulo 2, and a 7 unit downward offset.
			row.LoadProfilePicture(facebook, "-", "999");
			Assert.Equal(Color.black, row.ProfilePicture.color);
			Assert.Equal(row.DefaultProfilePictures[Mathf.Abs("-".GetHashCode()) % 2], row.ProfilePicture.sprite);
			Assert.Equal(new Vector2(0, -7), picture.anchoredPosition);

			// With the real picture ID the avatar texture is named after the user ID, the tint
			// turns white, the offset goes back to zero and the scale becomes 1.1.
			row.LoadProfilePicture(facebook, "p1", "2001");
			Assert.Equal(Color.white, row.ProfilePicture.color);
			Assert.Equal("avatar 2001", row.ProfilePicture.sprite.texture.name);
			Assert.Equal(new Vector2(0, 0), picture.anchoredPosition);
			Assert.Equal(1.1f, row.ProfilePicture.transform.localScale.x);

			row.SetTextColor(Color.black);
			Assert.All(new[] { row.RankLabel, row.NameLabel, row.ScoreLabel }, x => Assert.Equal(Color.black, x.color));
		}

		[Fact]
		public void FacebookFriendsJoinTheSaveAndADeletedOneStaysDeleted()
		{
			FriendsState friends = new FriendsState();
			friends.AddFriend(new Friend { ID = "2002", Name = "Old name", StatusDeleted = true });
			// Bob was saved as deleted, so syncing with the file renames him but leaves him out of
			// the active list, and Ann is added.
			new FacebookManager().SyncFriends(friends, null, null);
			Assert.Equal(new[] { "Ann" }, friends.GetActiveFriends().Select(x => x.Name));
			Assert.Equal("Bob", friends.GetFriendByID("2002").Name);
		}
	}
}
