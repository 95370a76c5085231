/*
 * Builds the friends page: a click on btnGetFriends reloads friendsGrid with one FriendControl per
 * friend that APICalls.GetFriends returns for the typed SteamID, each filled through ShowFriend,
 * and an empty box or a failed lookup ends in a message instead.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static CSGOApp.APICalls;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for Friends.xaml
    /// </summary>
    public partial class Friends : Page
    {
        public Friends()
        {
            InitializeComponent();

            btnGetFriends.Click += (s, e) => LoadFriends();
        }

        /// <summary>
        /// Leaves each control's storedFriends unset, so its Add/Remove button only refreshes
        /// itself.
        /// </summary>
        private void LoadFriends()
        {
            // Clearing comes before the checks, so an empty ID or a failed lookup leaves an empty
            // grid rather than the previous list.
            friendsGrid.Children.Clear();

            if (string.IsNullOrWhiteSpace(txtSteamID.Text))
            {
                MessageBox.Show("Please Enter A SteamID");
                return;
            }

            List<Friend> _friends = GetFriends(txtSteamID.Text);
            if (_friends == null)
            {
                MessageBox.Show("Error - Incorrect SteamID/User's Friends List may be private");
                return;
            }

            foreach (Friend _friend in _friends)
            {
                FriendControl friendControl = new FriendControl();
                friendControl.ShowFriend(_friend);
                friendsGrid.Children.Add(friendControl);
            }
        }
    }
}
