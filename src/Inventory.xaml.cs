using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;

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
        /// Shows only the skins of the inventory, one tile each, as InvCompare fills its tiles.
        /// </summary>
        private void LoadInventory()
        {
            itemGrid.Children.Clear();

            if (string.IsNullOrWhiteSpace(txtSteamID.Text))
            {
                MessageBox.Show("Please Enter A SteamID");
                return;
            }

            List<Item> inv = GetInv(txtSteamID.Text, true);
            if (inv == null)
            {
                MessageBox.Show("Error - Incorrect SteamID/User's Inventory may be private");
                return;
            }

            foreach (Item _item in inv)
            {
                InvItemControl _invItem = new InvItemControl();
                _invItem.txtName.Text = _item.itemName;
                _invItem.imgSkin.Source = _item.img;
                _invItem.imgBg.Background = new SolidColorBrush(GetSkinRarityColour(_item.rarity));
                _invItem.txtCondition.Text = _item.condition;
                _invItem.Width = 200;
                _invItem.Height = 200;
                _invItem.Margin = new Thickness(10);
                itemGrid.Children.Add(_invItem);
            }
        }
    }
}
