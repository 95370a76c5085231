using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for FriendControl.xaml
    /// </summary>
    public partial class FriendControl : UserControl
    {
        /// <summary>
        /// Set when the control is shown on the StoredFriends page, so that page's list can be
        /// reloaded after a change.
        /// </summary>
        public StoredFriends storedFriends;
        public Friend friend = new Friend();

        public FriendControl()
        {
            InitializeComponent();

            btnFriend.Click += (s, e) => ToggleFriend();
        }

        /// <summary>
        /// Fills the control from _friend and wires its Steam page and copy buttons.
        /// </summary>
        public void ShowFriend(Friend _friend)
        {
            friend = _friend;
            CheckFriends();
            txtName.Text = _friend.username;
            imgProfile.Source = ImageFromUrl(_friend.iconURL);
            // The handler captures this call's _friend, so each button opens its own profile.
            btnSteamPage.Click += (s, e) => System.Diagnostics.Process.Start(_friend.profileURL);
            btnSteamID.Click += (s, e) =>
            {
                Clipboard.SetText(_friend.steamID);
                btnSteamID.Content = "Link Copied";
            };
        }

        /// <summary>
        /// Reads Friends.txt, the JSON list that StoredFriends writes; an empty file gives an empty
        /// list.
        /// </summary>
        private List<Friend> ReadFriends()
        {
            using (StreamReader sr = new StreamReader(friendsFilePath))
            {
                return JsonConvert.DeserializeObject<List<Friend>>(sr.ReadToEnd()) ?? new List<Friend>();
            }
        }

        /// <summary>
        /// Shows "Remove Friend" when friend.steamID is stored and "Add Friend" when it is not.
        /// </summary>
        public void CheckFriends()
        {
            btnFriend.Content = ReadFriends().Exists(f => f.steamID == friend.steamID) ? "Remove Friend" : "Add Friend";
        }

        private void ToggleFriend()
        {
            List<Friend> _friends = ReadFriends();
            if (_friends.RemoveAll(f => f.steamID == friend.steamID) == 0)
                _friends.Add(friend);

            using (StreamWriter sw = new StreamWriter(friendsFilePath, false))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(sw, _friends);
            }

            if (storedFriends != null)
                storedFriends.LoadFriends();
            else
                CheckFriends();
        }
    }
}
