/*
 * Compares the market price of two skins, one chosen on each side of the page. Each side has a
 * weapon box, a skin box that UpdateSkins fills from the lines of skinFilePath, and a condition
 * box. CompareMarketItems builds a "weapon | skin (condition)" name for each side and looks up its
 * median price with volume and its image with rarity. It reports lookup errors per side, then
 * fills in price, volume, image, rarity border and the left-minus-right difference.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;

namespace CSGOApp
{
    public partial class MarketCompare : Page
	{
		public MarketCompare()
		{
			InitializeComponent();

			btnCompare.Click += (s, e) =>
			{
				CompareMarketItems();
			};

            // Changing the weapon refills that side's skin list; the cast reads the selected
            // ComboBoxItem's Content as the weapon name.
            cmbWeaponsL.SelectionChanged += (s, e) => UpdateSkins((string)((s as ComboBox).SelectedItem as ComboBoxItem).Content, true);
            cmbWeaponsR.SelectionChanged += (s, e) => UpdateSkins((string)((s as ComboBox).SelectedItem as ComboBoxItem).Content, false);
            // Both skin lists are filled for AK-47 at startup, before any selection change has
            // fired.
            UpdateSkins("AK-47", true);
            UpdateSkins("AK-47", false);
        }

        private void UpdateSkins(string _weaponName, bool _left)
        {
            ComboBox _cmbSkins;
            if (_left)
                _cmbSkins = cmbSkinL;
            else
                _cmbSkins = cmbSkinR;
            // Cleared first so that switching weapons never mixes skins from two weapons.
            _cmbSkins.Items.Clear();

            // A line without " | ", such as the empty first line that Market.SaveToFile leaves in
            // a new skin file, is skipped.
            StreamReader sr = new StreamReader(skinFilePath);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Only the first " | " splits the line: "AK-47 | Redline" gives weapon "AK-47" and
                // skin "Redline", with the +3 skipping the separator's three characters.
                int iend = line.IndexOf(" | ");
                if (iend < 0)
                    continue;
                string weaponName = line.Substring(0, iend);
                string skinName = line.Substring(iend + 3);
                // The match is exact and case-sensitive, so only lines whose weapon part equals
                // the chosen name are listed.
                if (_weaponName == weaponName)
                    _cmbSkins.Items.Add(skinName);
            }
            sr.Close();
        }

        private void CompareMarketItems()
        {
            txtErrorL.Text = "";
            txtErrorR.Text = "";
            // The right side's emptiness is only reported when the left is also empty; an empty
            // left stops the method before any lookup.
            if (string.IsNullOrWhiteSpace(cmbSkinL.Text))
            {
                txtErrorL.Text = "Left Skin Name Is Empty";
                if (string.IsNullOrWhiteSpace(cmbSkinR.Text))
                    txtErrorR.Text = "Right Skin Name Is Empty";
                return;
            }

            string weaponL = cmbWeaponsL.Text;
            string skinL = cmbSkinL.Text;
            string conditionL = cmbConditionL.Text;
            string weaponR = cmbWeaponsR.Text;
            string skinR = cmbSkinR.Text;
            string conditionR = cmbConditionR.Text;

            // All four lookups run before any result is checked, so a bad left skin still sends
            // both right-side requests.
            Tuple<string, string> leftSkinMedVol = GetSkinMedVol($"{weaponL} | {skinL} ({conditionL})");
            Tuple<string, string> leftSkinImg = GetSkinImgRar($"{weaponL} | {skinL} ({conditionL})");
            Tuple<string, string> rightSkinMedVol = GetSkinMedVol($"{weaponR} | {skinR} ({conditionR})");
            Tuple<string, string> rightSkinImg = GetSkinImgRar($"{weaponR} | {skinR} ({conditionR})");

            if (leftSkinMedVol.Item1 == null)
            {
                // A null Item1 marks a failed lookup, and Item2 then holds a code: "r" is shown as
                // an invalid name, "v" as too little volume.
                if (leftSkinMedVol.Item2 == "r")
                {
                    txtErrorL.Text = $"Invalid Skin Name '{skinL}'";
                    return;
                }
                else if (leftSkinMedVol.Item2 == "v")
                {
                    txtErrorL.Text = "Skin has too little volume";
                    return;
                }
            }
            if (rightSkinMedVol.Item1 == null)
            {
                if (rightSkinMedVol.Item2 == "r")
                {
                    txtErrorR.Text = $"Invalid Skin Name '{skinR}'";
                    return;
                }
                else if (rightSkinMedVol.Item2 == "v")
                {
                    txtErrorR.Text = "Skin has too little volume";
                    return;
                }
            }

            // Median and volume are shown as the returned strings, with the symbol for the saved
            // currency setting in front of the price.
            txtPriceL.Text = $"Median Price: {SymbolFromNum(Settings.currency)}" + leftSkinMedVol.Item1;
            txtVolumeL.Text = "Volume: " + leftSkinMedVol.Item2;

            txtPriceR.Text = $"Median Price: {SymbolFromNum(Settings.currency)}" + rightSkinMedVol.Item1;
            txtVolumeR.Text = "Volume: " + rightSkinMedVol.Item2;

            skinImgL.Source = ImageFromUrl(leftSkinImg.Item1);
            SolidColorBrush leftBg = new SolidColorBrush(GetSkinRarityColour(leftSkinImg.Item2));
            skinImgBorderL.BorderBrush = leftBg;

            skinImgR.Source = ImageFromUrl(rightSkinImg.Item1);
            SolidColorBrush rightBg = new SolidColorBrush(GetSkinRarityColour(rightSkinImg.Item2));
            skinImgBorderR.BorderBrush = rightBg;

            // The medians are parsed only here, for the difference, left minus right, formatted to
            // two decimals.
            txtTotal.Text = $"{SymbolFromNum(Settings.currency)}" + (float.Parse(leftSkinMedVol.Item1) - float.Parse(rightSkinMedVol.Item1)).ToString("0.00");
        }
    }
}
