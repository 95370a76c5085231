/*
 * Loads two Steam inventories side by side, lets the user pick items on each side by clicking, and
 * prices the two picks against each other. GetInvs fetches both inventories through CreateInvItem
 * and fills the left and right grids. Each tile's click handler adds or removes its item in
 * selectedItemsL or selectedItemsR. CompareInvItems then sums the median market price of each list
 * and shows left minus right. The two selection lists are the only state shared between loading,
 * clicking and comparing, and a reload empties them.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;
using static System.Net.Mime.MediaTypeNames;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for InvCompare.xaml
    /// </summary>
    public partial class InvCompare : Page
    {
        /// <summary>
        /// Items currently highlighted in the left grid, kept in step with each tile's selected
        /// flag by the click handler set up in CreateInvItem; selectedItemsR does the same for the
        /// right grid.
        /// </summary>
        private List<Item> selectedItemsL = new List<Item>();
        private List<Item> selectedItemsR = new List<Item>();

        public InvCompare()
        {
            InitializeComponent();

            btnGetInvs.Click += (s, e) => GetInvs();
            // The lambda passes the field lists themselves, so the comparison uses whatever is
            // selected at the moment of the click.
            btnCompare.Click += (s, e) => CompareInvItems(selectedItemsL, selectedItemsR);
        }

        private void GetInvs()
        {
            // Grids and selections are reset before the input check, so even a rejected request
            // leaves both sides empty rather than holding items from an earlier load.
            itemGridL.Children.Clear();
            itemGridR.Children.Clear();
            selectedItemsL.Clear();
            selectedItemsR.Clear();

            if (string.IsNullOrWhiteSpace(txtSteamIDL.Text) || string.IsNullOrWhiteSpace(txtSteamIDR.Text))
            {
                MessageBox.Show("Please Enter A SteamID Into Both Inputs");
                return;
            }

            // Both inventories are fetched before either result is checked; if either is null,
            // nothing is added to either grid.
            List<InvItemControl> invControlsL = CreateInvItem(txtSteamIDL.Text, true);
            List<InvItemControl> invControlsR = CreateInvItem(txtSteamIDR.Text, false);
            if (invControlsL == null || invControlsR == null)
            {
                MessageBox.Show("Error - Incorrect SteamID/User's Inventory may be private");
                return;
            }

            foreach (InvItemControl invControl in invControlsL)
                itemGridL.Children.Add(invControl);
            foreach (InvItemControl invControl in invControlsR)
                itemGridR.Children.Add(invControl);
        }

        private List<InvItemControl> CreateInvItem(string _steamID, bool _leftSide)
        {
            List<InvItemControl> invControls = new List<InvItemControl>();
            // A null from GetInv means the inventory could not be read, and it is passed straight
            // back to GetInvs as null.
            List<Item> inv = GetInv(_steamID, false);
            if (inv == null)
                return null;

            foreach (Item _item in inv)
            {
                InvItemControl _invItem = new InvItemControl();
                _invItem.ShowItem(_item);
                // The rarity background is captured once per tile so that a deselect can restore
                // it after the green highlight has replaced it.
                SolidColorBrush _rarityColour = (SolidColorBrush)_invItem.imgBg.Background;

                _invItem.MouseDown += (s, e) =>
                {
                    // The colour is picked from the old state before the flag flips: a first click
                    // shows green, marks the tile selected and adds the item; a second click
                    // restores the rarity brush and removes the item.
                    _invItem.imgBg.Background = _invItem.selected ? _rarityColour : new SolidColorBrush(Color.FromRgb(0, 255, 0));
                    _invItem.selected = !_invItem.selected;

                    // _leftSide is captured per tile, so each control only ever edits its own
                    // side's list.
                    if (_leftSide)
                    {
                        if (_invItem.selected)
                            selectedItemsL.Add(_item);
                        else
                            selectedItemsL.Remove(_item);
                    }
                    else
                    {
                        if (_invItem.selected)
                            selectedItemsR.Add(_item);
                        else
                            selectedItemsR.Remove(_item);
                    }
                };

                invControls.Add(_invItem);
            }

            return invControls;
        }

        private void CompareInvItems(List<Item> _itemsL, List<Item> _itemsR)
        {
            //LEFT
            float priceL = 0;
            foreach (Item _item in _itemsL)
            {
                // The price lookup key is the item name followed by its condition in brackets, so
                // name X with condition Y becomes "X (Y)".
                string name = _item.itemName + " (" + _item.condition + ")";
                Tuple<string, string> price = APICalls.GetSkinMedVol(name);
                // One unpriceable item stops the whole comparison: the partial sum is discarded,
                // and all labels keep their previous text.
                if (price.Item1 == null)
                {
                    MessageBox.Show("One Of The Items Selected In The Left Inventory Cannot Be Price Checked (It Is A Case/Graffiti/Music Kit)");
                    return;
                }
                priceL += float.Parse(price.Item1);
            }
            // An empty selection leaves the total at 0, shown as 0.00.
            txtPriceL.Text = $"Median: {SymbolFromNum(Settings.currency)}{priceL.ToString("0.00")}";
            txtSelectedCountL.Text = $"Selected: {selectedItemsL.Count}";

            //RIGHT
            float priceR = 0;
            foreach (Item _item in _itemsR)
            {
                string name = _item.itemName + " (" + _item.condition + ")";
                Tuple<string, string> price = APICalls.GetSkinMedVol(name);
                if (price.Item1 == null)
                {
                    MessageBox.Show("One Of The Items Selected In The Right Inventory Cannot Be Price Checked (It Is A Case/Graffiti/Music Kit)");
                    return;
                }
                priceR += float.Parse(price.Item1);
            }
            txtPriceR.Text = $"Median: {SymbolFromNum(Settings.currency)}{priceR.ToString("0.00")}";
            txtSelectedCountR.Text = $"Selected: {selectedItemsR.Count}";

            // Left minus right: 12.50 on the left and 20.00 on the right shows -7.50, so a
            // negative figure means the right selection is worth more.
            txtTotal.Text = $"{SymbolFromNum(Settings.currency)}{(priceL - priceR).ToString("0.00")}";
        }
    }
}
