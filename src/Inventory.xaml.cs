/*
 * Builds the inventory page: a click on btnGetInv reloads itemGrid with one InvItemControl tile
 * per skin that APICalls.GetInv returns for the typed SteamID, and an empty box or an unreadable
 * inventory ends in a message instead.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static CSGOApp.APICalls;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for Inventory.xaml
    /// </summary>
    public partial class Inventory : Page
    {
        public Inventory()
        {
            InitializeComponent();

            btnGetInv.Click += (s, e) => LoadInventory();
        }

        /// <summary>
        /// Shows only the skins of the inventory, one tile each.
        /// </summary>
        private void LoadInventory()
        {
            itemGrid.Children.Clear();

            if (string.IsNullOrWhiteSpace(txtSteamID.Text))
            {
                MessageBox.Show("Please Enter A SteamID");
                return;
            }

            // Passing true drops items with no Exterior tag, such as cases, so an inventory
            // holding only those gives an empty grid and no message.
            List<Item> inv = GetInv(txtSteamID.Text, true);
            if (inv == null)
            {
                MessageBox.Show("Error - Incorrect SteamID/User's Inventory may be private");
                return;
            }

            foreach (Item _item in inv)
            {
                InvItemControl _invItem = new InvItemControl();
                _invItem.ShowItem(_item);
                itemGrid.Children.Add(_invItem);
            }
        }
    }
}
