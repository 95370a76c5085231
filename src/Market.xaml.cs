using System;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for Market.xaml
    /// </summary>
    public partial class Market : Page
    {
        public Market()
        {
            InitializeComponent();

            btnGetPrice.Click += (s, e) => { txtError.Text = ""; if (cmbWeapons != null && cmbCondition != null && cmbSkin != null) { GetSkin(); } };
            // This assumes every weapon item is a ComboBoxItem with string content.
            cmbWeapons.SelectionChanged += (s, e) => UpdateSkins((((s as ComboBox).SelectedItem) as ComboBoxItem).Content as string);

            // The XAML SelectedIndex is applied inside InitializeComponent, before the handler is
            // attached, so the first fill must be done by hand.
            UpdateSkins("AK-47");
        }

        /// <summary>
        /// Updates the skin combo box according to the weapon
        /// </summary>
        /// <param name="_weaponName">The name of the current weapon</param>
        private void UpdateSkins(string _weaponName)
        {
            cmbSkin.Items.Clear();

            string line;
            StreamReader file = new StreamReader(MainWindow.skinFilePath);
            while ((line = file.ReadLine()) != null)
            {
                int index = line.IndexOf(" | ");
                if (index < 0)
                    continue;
                string cur_weapon = line.Substring(0, index);
                string cur_skin = line.Substring(index + 3);

                if (_weaponName == cur_weapon)
                {
                    cmbSkin.Items.Add(cur_skin);
                }
            }
            file.Close();
        }

        /// <summary>
        /// Handles the process of getting the median price and volume as well as the image
        /// </summary>
        public void GetSkin()
        {
            string weaponName = cmbWeapons.Text;
            string skinName = cmbSkin.Text;
            string skinCondition = cmbCondition.Text;

            // For example, with StatTrak checked this gives "StatTrak™ AK-47 | Redline
            // (Field-Tested)".
            string full = weaponName + " | " + skinName + " (" + skinCondition + ")";
            full = isStatTrak.IsChecked == true ? "StatTrak™ " + full : full;

            if (string.IsNullOrWhiteSpace(cmbSkin.Text))
            {
                txtError.Text = "Skin Name Is Empty";
                return;
            }

            //Get the median price and volume
            Tuple<string, string> skinMedVol = APICalls.GetSkinMedVol(full);
            Tuple<string, string> skinImgRar = APICalls.GetSkinImgRar(full);

            //Make sure the returned price and volume aren't invalid
            if (skinMedVol.Item1 == null)
            {
                switch (skinMedVol.Item2)
                {
                    case "r":
                        {
                            txtError.Text = "Invalid Skin Name '" + skinName + "'";
                            return;
                        }
                    case "v":
                        {
                            txtError.Text = "Skin has too little volume";
                            return;
                        }
                }
            }

            // Called after the "r" and "v" checks, so names reported as invalid are not
            // remembered.
            SaveToFile(weaponName, skinName);

            //Display everything for the user to see!
            txtPrice.Text = "Median Price: " + MainWindow.SymbolFromNum(Settings.currency) + skinMedVol.Item1;
            txtVolume.Text = "Volume: " + skinMedVol.Item2;
            imgSkin.Source = MainWindow.ImageFromUrl(skinImgRar.Item1);
            SolidColorBrush scb = new SolidColorBrush(MainWindow.GetSkinRarityColour(skinImgRar.Item2));
            imgSkinBorder.BorderBrush = scb;

            //Steam keeps 15% from a sold item
            decimal val = Convert.ToDecimal(skinMedVol.Item1);
            // For example, 10.00 becomes 10.00 - 1.50 = 8.50, and 0.05 gives 0.0425, which rounds
            // to 0.04.
            val = Math.Round(val - val * 0.15M, 2);

            //If an item is worth 0.03 or less, the seller receives 0.01
            if (Convert.ToDecimal(skinMedVol.Item1) <= 0.03M)
            {
                val = 0.01M;
            }

            //Display the estimated price
            txtTax.Text = "After Steam Tax: " + MainWindow.SymbolFromNum(Settings.currency) + val.ToString();
        }

        /// <summary>
        /// Saves a weapon and skin to a file if it didn't exist prior
        /// </summary>
        /// <param name="weaponName">The weapon name</param>
        /// <param name="skinName">The skin name</param>
        private void SaveToFile(string weaponName, string skinName)
        {
            string[] weaponSkins = File.ReadAllLines(MainWindow.skinFilePath);
            for (int i = 0; i < weaponSkins.Length; i++)
            {
                if (weaponName + " | " + skinName == weaponSkins[i])
                {
                    return;
                }
            }

            using (StreamWriter sw = File.AppendText(MainWindow.skinFilePath))
            {
                sw.Write(Environment.NewLine + weaponName + " | " + skinName);
            }
        }
    }
}
