/*
 * A WPF window that compares Steam market prices for a left and a right side, in one of two modes
 * picked by invMode. In inventory mode GetInvs loads both inventories through APICalls.GetInv as
 * clickable tiles, clicks add or remove items in selectedItemsL and selectedItemsR, and Compare
 * sums each side's median prices. In market mode the user picks weapon, skin and condition from
 * combo boxes filled from MainWindow's weapon and skin files, and Compare fetches median, volume,
 * image and rarity for each side. Both modes write left minus right to txtTotal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for Compare.xaml
    /// </summary>
    public partial class Compare : Window
    {
        /// <summary>
        /// Items whose tiles are currently toggled on; the left tiles' click handlers fill this
        /// list and CompareInvItems reads it.
        /// </summary>
        private List<APICalls.Item> selectedItemsL = new List<APICalls.Item>();
        private List<APICalls.Item> selectedItemsR = new List<APICalls.Item>();
        /// <summary>
        /// Starts true, so the window opens in inventory mode; the switch button flips it.
        /// </summary>
        private bool invMode = true;

        public Compare()
        {
            InitializeComponent();
            LoadWeapons();
            btnGetInvs.Click += (s, e) => GetInvs();
            btnCompare.Click += (s, e) =>
            {
                if (invMode) CompareInvItems(selectedItemsL, selectedItemsR);
                else CompareMarketItems();
            };
            btnSwitchModes.Click += (s, e) =>
            {
                invMode = !invMode;
                // Hidden rather than Collapsed keeps each grid's layout space while it is not
                // shown.
                gridInv.Visibility = invMode ? Visibility.Visible : Visibility.Hidden;
                gridMarket.Visibility = !invMode ? Visibility.Visible : Visibility.Hidden;
                txtMode.Text = invMode ? "Inventory Mode" : "Market Mode";
                // Fetching inventories only makes sense in inventory mode, so the button is
                // disabled in market mode.
                btnGetInvs.IsEnabled = invMode;
            };
            // Both weapon boxes share UpdateSkins; the flag chooses which skin box to refill.
            cmbWeaponsL.SelectionChanged += (s, e) => UpdateSkins(s, true);
            cmbWeaponsR.SelectionChanged += (s, e) => UpdateSkins(s, false);
        }

        private void LoadWeapons()
        {
            string line;
            StreamReader streamReader = new StreamReader(MainWindow.weaponFilePath);
            // Each line of the weapon file becomes one entry in both weapon boxes, in file order.
            while ((line = streamReader.ReadLine()) != null)
            {
                cmbWeaponsL.Items.Add(line);
                cmbWeaponsR.Items.Add(line);
            }
            streamReader.Close();
        }

        private void UpdateSkins(object _sender, bool _left)
        {
            string line;
            ComboBox skinComboBox = _left ? cmbSkinL : cmbSkinR;
            // Cleared first so that choosing another weapon replaces the skin list instead of
            // appending to it.
            skinComboBox.Items.Clear();
            StreamReader streamReader = new StreamReader(MainWindow.skinFilePath);
            while ((line = streamReader.ReadLine()) != null)
            {
                // Each line must hold " | ", for example "AK-47 | Redline" splits into weapon
                // "AK-47" and skin "Redline".
                int sep = line.IndexOf(" | ");
                string weapon = line.Substring(0, sep);
                string skin = line.Substring(sep + 3);
                // Only skins whose weapon matches the sender box's selected text are listed.
                if ((_sender as ComboBox).SelectedItem as string == weapon)
                {
                    skinComboBox.Items.Add(skin);
                }
            }
            streamReader.Close();
        }

        private void GetInvs()
        {
            List<InvItemControl> invItemsL = CreateInvItem(txtSteamIDL.Text, true);
            List<InvItemControl> invItemsR = CreateInvItem(txtSteamIDR.Text, false);
            foreach (InvItemControl item in invItemsL)
            {
                // Tiles are appended; children already in the grids are kept.
                itemGridL.Children.Add(item);
            }
            foreach (InvItemControl item in invItemsR)
            {
                itemGridR.Children.Add(item);
            }
        }

        private List<InvItemControl> CreateInvItem(string _steamID, bool _leftSide)
        {
            List<InvItemControl> invItems = new List<InvItemControl>();
            List<APICalls.Item> items = APICalls.GetInv(_steamID, false);
            foreach (APICalls.Item _item in items)
            {
                InvItemControl _invItem = new InvItemControl();
                _invItem.txtName.Text = _item.itemName;
                _invItem.imgSkin.Source = _item.img;
                SolidColorBrush _itemRarity = new SolidColorBrush(MainWindow.GetSkinRarityColour(_item.rarity));
                _invItem.imgBg.Background = _itemRarity;
                _invItem.txtCondition.Text = _item.condition;
                _invItem.Width = 200;
                _invItem.Height = 200;
                _invItem.Margin = new Thickness(10);
                // Each handler captures its own _item and _leftSide, so a click updates only this
                // tile's item on the correct side.
                _invItem.MouseDown += (s, e) =>
                {
                    // The colour is chosen from the state before the toggle: a selected tile goes
                    // back to its rarity colour, an unselected one turns green.
                    _invItem.imgBg.Background = _invItem.selected ? new SolidColorBrush(MainWindow.GetSkinRarityColour(_item.rarity)) : new SolidColorBrush(Color.FromRgb(0, 255, 0));
                    _invItem.selected = !_invItem.selected;
                    if (_leftSide)
                    {
                        if (_invItem.selected)
                        {
                            selectedItemsL.Add(_item);
                        }
                        else
                        {
                            // Remove takes out the first matching occurrence, undoing the earlier
                            // Add.
                            selectedItemsL.Remove(_item);
                        }
                    }
                    else
                    {
                        if (_invItem.selected)
                        {
                            selectedItemsR.Add(_item);
                        }
                        else
                        {
                            selectedItemsR.Remove(_item);
                        }
                    }
                };
                invItems.Add(_invItem);
            }
            return invItems;
        }

        private void CompareInvItems(List<APICalls.Item> _itemsL, List<APICalls.Item> _itemsR)
        {
            float priceL = 0;
            float priceR = 0;
            foreach (APICalls.Item _item in _itemsL)
            {
                // Market names take the form "name (condition)", e.g. "AK-47 | Redline" and
                // "Field-Tested" give "AK-47 | Redline (Field-Tested)".
                string marketID = _item.itemName + " (" + _item.condition + ")";
                Tuple<string, string> itemValues = APICalls.GetSkinMedVol(marketID);
                // Item1 holds the median price text; float.Parse throws if it is not a number in
                // the current culture.
                priceL += float.Parse(itemValues.Item1);
            }
            txtPriceL.Text = "Median: " + priceL;
            // A summed total has no single volume, so the volume text is cleared.
            txtVolumeL.Text = "";
            foreach (APICalls.Item _item in _itemsR)
            {
                string marketID = _item.itemName + " (" + _item.condition + ")";
                Tuple<string, string> itemValues = APICalls.GetSkinMedVol(marketID);
                priceR += float.Parse(itemValues.Item1);
            }
            txtPriceR.Text = "Median: " + priceR;
            txtVolumeR.Text = "";
            // For example priceL 12.5 and priceR 10 give the currency symbol followed by "2.50"; a
            // negative result means the right side is worth more.
            txtTotal.Text = MainWindow.SymbolFromNum(Settings.currency) + (priceL - priceR).ToString("0.00");
        }

        private void CompareMarketItems()
        {
            string weaponL = cmbWeaponsL.Text;
            string skinL = cmbSkinL.Text;
            string conL = cmbConditionL.Text;
            // Built in the same "weapon | skin (condition)" form that inventory mode uses, from
            // the boxes' current text.
            string nameL = weaponL + " | " + skinL + " (" + conL + ")";
            string weaponR = cmbWeaponsR.Text;
            string skinR = cmbSkinR.Text;
            string conR = cmbConditionR.Text;
            string nameR = weaponR + " | " + skinR + " (" + conR + ")";
            Tuple<string, string> valL = APICalls.GetSkinMedVol(nameL);
            // GetSkinImgRar returns the image URL in Item1 and the rarity in Item2, used below for
            // the picture and the border colour.
            Tuple<string, string> imgL = APICalls.GetSkinImgRar(nameL);
            txtPriceL.Text = "Median Price: " + MainWindow.SymbolFromNum(Settings.currency) + valL.Item1;
            txtVolumeL.Text = "Volume: " + valL.Item2;
            Tuple<string, string> valR = APICalls.GetSkinMedVol(nameR);
            Tuple<string, string> imgR = APICalls.GetSkinImgRar(nameR);
            txtPriceR.Text = "Median Price: " + MainWindow.SymbolFromNum(Settings.currency) + valR.Item1;
            txtVolumeR.Text = "Volume: " + valR.Item2;
            skinImgL.Source = MainWindow.ImageFromUrl(imgL.Item1);
            SolidColorBrush bGColourL = new SolidColorBrush(MainWindow.GetSkinRarityColour(imgL.Item2));
            skinImgBorderL.BorderBrush = bGColourL;
            skinImgR.Source = MainWindow.ImageFromUrl(imgR.Item1);
            SolidColorBrush bGColourR = new SolidColorBrush(MainWindow.GetSkinRarityColour(imgR.Item2));
            skinImgBorderR.BorderBrush = bGColourR;
            // The same left-minus-right difference as in inventory mode, taken from the two
            // fetched medians.
            txtTotal.Text = MainWindow.SymbolFromNum(Settings.currency) + (float.Parse(valL.Item1) - float.Parse(valR.Item1)).ToString("0.00");
        }
    }

}
