/*
 * Exercises the friends list held in FriendsState: how friends are added, and the rule that each
 * ID is kept once and entries without an ID are dropped. It also covers gift stamping, deleted
 * friends leaving the active list, lookups that create missing entries, and a JSON round trip that
 * needs OnAfterLoaded to clean the loaded list.
 */
using System.Linq;
using MelleVel.State;
using Newtonsoft.Json;
using Xunit;

namespace MelleVel.Tests
{
	public class FriendsTests
	{
		/// <summary>
		/// xUnit builds a new test class for every test, so each test starts with an empty list.
		/// </summary>
		readonly FriendsState friends = new FriendsState();

		[Fact]
		public void SendingAGiftStampsTheFriendAndDeletedOnesAreNotActive()
		{
			friends.AddFriends(new[] { new Friend { ID = "1", Name = "Ann" }, new Friend { ID = "2", Name = "Bob" } }.ToList());
			// Sending a gift to the unknown ID "9" adds no friend, which is why the total stays at
			// 2.
			friends.SendGiftToFriends(new[] { "1", "9" });
			// A deleted friend stays in GetAllFriends and is left out only of GetActiveFriends.
			friends.GetFriendByID("2").StatusDeleted = true;
			Assert.NotNull(friends.GetFriendByID("1").LastGiftSent);
			Assert.Equal(new[] { "1" }, friends.GetActiveFriends().Select(f => f.ID));
			Assert.Equal(2, friends.GetAllFriends().Count);
		}

		[Fact]
		public void EachIdIsKeptOnceAndIdlessFriendsAreDropped()
		{
			friends.AddFriend(null);
			friends.AddFriend(new Friend { Name = "No id" });
			friends.AddFriend(new Friend { ID = "1", Name = "Ann" });
			friends.AddFriend(new Friend { ID = "1", Name = "Other" });
			// The duplicate "1" and the empty ID add nothing, so only "2" is appended after Ann,
			// and Ann keeps her first name.
			friends.AddFriendsByID(new[] { "1", "", "2" });
			Assert.Equal(new[] { "1", "2" }, friends.Friends.Select(f => f.ID));
			Assert.Equal("Ann", friends.GetFriendByID("1").Name);
		}

		[Fact]
		public void LookupsAddUnknownFriendsAndNamesUpdateKnownOnes()
		{
			// An empty ID gives null rather than a new entry, while an unknown ID with a name
			// creates the friend.
			Assert.Null(friends.GetFriendByID(""));
			Assert.Equal("Cy", friends.GetFriendByID("3", "Cy").Name);
			// Adding a name to a known friend changes the name and clears the deleted flag, and no
			// second entry is made.
			friends.AddNameToFriend(new Friend { ID = "3", Name = "Cyril", StatusDeleted = true });
			Assert.Equal("Cyril", friends.GetFriendByID("3").Name);
			Assert.False(friends.GetFriendByID("3").StatusDeleted);
			Assert.Single(friends.Friends);
		}

		[Fact]
		public void ASavedListLoadsWithoutIdlessEntries()
		{
			var loaded = JsonConvert.DeserializeObject<FriendsState>("{\"friends\":[{\"id\":\"1\",\"name\":\"Ann\"},{\"name\":\"Ghost\"}]}");
			// The entry without an ID survives deserialization and is removed only by
			// OnAfterLoaded.
			loaded.OnAfterLoaded();
			Assert.Equal(new[] { "Ann" }, loaded.Friends.Select(f => f.Name));
			Assert.Contains("\"friends\"", JsonConvert.SerializeObject(loaded));
		}
	}
}
