/*
 * A borderless tile form that shows one inventory item: its name, its wear and its image, over a
 * background colour chosen from its rarity text. The owner sets item, image, rarity and wear
 * before showing the tile, because the Load handler copies them into the controls only once.
 * Clicking the image toggles a selection flag, which the owner reads through IsSelected along with
 * GetItem and GetWear.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CSGOApp
{
    public partial class CompareItem1 : Form
    {
        public string item = "item";
        public string image = "";
        public string rarity = "";
        public string wear = "";

        /// <summary>
        /// Starts false for every new tile, and only the image click changes it.
        /// </summary>
        bool Selected = false;
        public CompareItem1()
        {
            InitializeComponent();
        }

        private void CompareItem1_Load(object sender, EventArgs e)
        {
            lblItemName.Text = item;
            lblWear.Text = wear;
            // The image field is placed between a fixed base address and a size suffix, and the
            // PictureBox loads the result from that address.
            itemImage.ImageLocation = "https://steamcommunity-a.akamaihd.net/economy/image/" + image + "/330x192";

            GetRarityColour();
        }

        private void GetRarityColour()
        {
            // The checks are separate ifs, so when rarity contains several of these names the last
            // match sets the colour. With no match, BackColor is left unchanged.
            if (rarity.Contains("Consumer Grade"))
            {
                this.BackColor = Color.FromArgb(176, 195, 217);
            }
            if (rarity.Contains("Industrial Grade"))
            {
                this.BackColor = Color.FromArgb(94, 152, 217);
            }
            if (rarity.Contains("Mil-Spec"))
            {
                this.BackColor = Color.FromArgb(75, 105, 255);
            }
            if (rarity.Contains("Restricted"))
            {
                this.BackColor = Color.FromArgb(136, 71, 255);
            }
            if (rarity.Contains("Classified"))
            {
                this.BackColor = Color.FromArgb(211, 44, 230);
            }
            if (rarity.Contains("Covert") || rarity.Contains("Extraordinary"))
            {
                this.BackColor = Color.FromArgb(235, 75, 75);
            }
        }

        /// <summary>
        /// Clicking the image toggles selection. Deselecting restores the rarity colour, or the
        /// default one when no rarity name matches, so rarity must still hold its loaded value.
        /// </summary>
        private void itemImage_Click(object sender, EventArgs e)
        {
            if (Selected == false)
            {
                this.BackColor = Color.Yellow;
                Selected = true;
            }
            else
            {
                this.ResetBackColor();
                GetRarityColour();
                Selected = false;
            }
        }

        public string GetItem()
        {
            return item;
        }

        public string GetWear()
        {
            return wear;
        }

        public bool IsSelected()
        {
            return Selected;
        }
    }
}
