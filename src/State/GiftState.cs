/*
 * Keeps the player's friends in one list keyed by ID, saved to JSON under "friends", and records
 * when a gift was last sent to each. All lookups scan the list and match on ID. Adding skips null
 * entries, empty IDs and IDs already present, so IDs stay unique. OnAfterLoaded removes entries
 * that were loaded without an ID.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;

namespace MelleVel.State
{
    public class Friend
    {
        [JsonProperty("id")]
        public string ID;
        [JsonProperty("name")]
        public string Name;
        /// <summary>
        /// Null means no gift has been recorded; SendGiftToFriends sets it to the current UTC time.
        /// </summary>
        [JsonProperty("sentDateTime")]
        public DateTime? LastGiftSent;
        [JsonProperty("statusDeleted")]
        public bool StatusDeleted;

    }

    public class FriendsState
    {
        [JsonProperty("friends")]
        protected List<Friend> mFriends;

        [JsonIgnore]
        public List<Friend> Friends
        {
            // Creates an empty list on first read, so Friends never returns null.
            get
            {
                if (mFriends == null)
                {
                    mFriends = new List<Friend>();
                }
                return this.mFriends;
            }
            private set
            {
                this.mFriends = value;
            }
        }

        public void OnAfterLoaded()
        {
            // Assigns a new filtered list, so any list reference taken before this call no longer
            // reflects the stored friends.
            Friends = Friends.Where(x => string.IsNullOrEmpty(x.ID) == false).ToList();
        }

        public void AddFriend(Friend friend)
        {
            if(friend != null)
            {
                if (string.IsNullOrEmpty(friend.ID) == false)
                {
                    // Add friend if not already in collection
                    if (Friends.Where(x => x.ID == friend.ID).Count() == 0)
                    {
                        Friends.Add(friend);
                    }
                }
            }
        }

        public List<Friend> GetAllFriends()
        {
            return Friends;
        }

        /// <summary>
        /// Builds a new list on each call; the Friend objects in it are the stored ones, so edits
        /// to them persist.
        /// </summary>
        public List<Friend> GetActiveFriends()
        {
            return Friends.Where(x=>!x.StatusDeleted).ToList();
        }

        /// <summary>
        /// IDs with no matching friend are ignored and no friend is created for them.
        /// </summary>
        public void SendGiftToFriends(string[] friendsIDs)
        {
            for (int iIndex = 0; iIndex < friendsIDs.Length; iIndex++)
            {
                if(!string.IsNullOrEmpty(friendsIDs[iIndex]))
                {
                    Friend friend = Friends.Where(x => x.ID == friendsIDs[iIndex]).FirstOrDefault();
                    if(friend != null)
                    {
                        friend.LastGiftSent = DateTime.UtcNow;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on ID. A match only has its Name replaced, even when the new name is null.
        /// Otherwise the friend goes through AddFriend, so one with an empty ID is not stored.
        /// </summary>
        public void AddNameToFriend(Friend friend)
        {
          var lItem = Friends.Select((e, i) => new { Element = e, Index = i })
								.Where(x => x.Element.ID == friend.ID).FirstOrDefault(); 
          if (lItem != null)
          {
            Friends[lItem.Index].Name = friend.Name;
          }
          else
          {
            AddFriend(friend);  
          }
        }

        public void AddFriends(List<Friend> friendsList)
        {
            for(int iIndex = 0; iIndex < friendsList.Count; iIndex++)
            {
                AddFriend(friendsList[iIndex]);
            }
        }

        public void AddFriendsByID(string[] friendsIDs)
        {
            for (int iIndex = 0; iIndex < friendsIDs.Length; iIndex++)
            {
                if (!string.IsNullOrEmpty(friendsIDs[iIndex]))
                {
                    Friend friend = Friends.Where(x => x.ID == friendsIDs[iIndex]).FirstOrDefault();
                    if (friend == null)
                    {
                        // The new entry carries only the ID; Name and LastGiftSent stay null.
                        Friends.Add(new Friend() { ID = friendsIDs[iIndex] });
                    }
                }
            }
        }

        /// <summary>
        /// With an empty list, GetFriendByID("42", "Ann") stores and returns a new friend named
        /// Ann. A later GetFriendByID("42", "Bob") returns that same friend and leaves the name as
        /// Ann. An empty ID returns null.
        /// </summary>
        public Friend GetFriendByID(string iD, string name = null)
        {
            if(!string.IsNullOrEmpty(iD)){
				var lFriend = Friends.Where(x => x.ID == iD).FirstOrDefault();
				if(lFriend != null){   
                  return lFriend;
                }
                else{
                  var lNewFriend = new Friend(){ID = iD, Name = name, LastGiftSent = null};
                  AddFriend(lNewFriend);
                  return lNewFriend;
                }
            }
			return null;
		}
    }
}
