/*
 * Keeps a list of friends in a JSON file at friendsFilePath and shows one FriendControl for each
 * entry. LoadFriends rebuilds the grid from the file. AddFriend reads the list, checks the SteamID
 * and looks for a duplicate, writes the list back, then calls LoadFriends so that the grid matches
 * the file.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for StoredFriends.xaml
    /// </summary>
    public partial class StoredFriends : Page
    {
        public StoredFriends()
        {
            InitializeComponent();
            LoadFriends();

            btnAddFriend.Click += (s, e) => AddFriend();
        }

        public void LoadFriends()
        {
            List<Friend> _friends = new List<Friend>();
            // The grid is cleared before reading, so repeated loads never show a friend twice.
            friendsGrid.Children.Clear();
            using (StreamReader sr = new StreamReader(friendsFilePath))
            {
                var json = sr.ReadToEnd();
                _friends = JsonConvert.DeserializeObject<List<Friend>>(json);
                // An empty file deserializes to null, which leaves the grid empty.
                if (_friends != null)
                {
                    foreach (var _friend in _friends)
                    {
                        FriendControl friendControl = new FriendControl();
                        // Each control is given a reference back to this page.
                        friendControl.storedFriends = this;
                        friendControl.ShowFriend(_friend);

                        friendsGrid.Children.Add(friendControl);
                    }
                }
            }
        }

        private void AddFriend()
        {
            List<Friend> _friends = new List<Friend>();
            using (StreamReader sr = new StreamReader(friendsFilePath))
            {
                var json = sr.ReadToEnd();
                // An empty file is skipped, so _friends stays an empty list instead of null.
                if (json != "")
                    _friends = JsonConvert.DeserializeObject<List<Friend>>(json);
                
                Friend _newFriend = GetFriend(txtSteamID.Text);
                if (_newFriend == null)
                {
                    MessageBox.Show("Incorrect SteamID");
                    return;
                }
                // Duplicates are matched on steamID only; a repeat shows a message and leaves the
                // file unchanged.
                foreach (Friend friend in _friends)
                {
                    if (friend.steamID == _newFriend.steamID)
                    {
                        MessageBox.Show("Already Added");
                        return;
                    }
                }
                _friends.Add(_newFriend);

            }

            // The writer opens only after the reader's using block has closed the file, and false
            // makes it overwrite rather than append, so the whole list is rewritten.
            using (StreamWriter sw = new StreamWriter(friendsFilePath, false))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(sw, _friends);
            }
            txtSteamID.Text = "";

            LoadFriends();
        }
    }
}
