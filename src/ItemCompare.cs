/*
 * A form that compares the market value of items picked from two Steam inventories. On load it
 * applies colours and a currency code read from a settings file. Get Inventories downloads each
 * inventory as JSON text, scans it by string search and fills each panel with CompareItem1 tiles,
 * one per item that has an exterior. Compare walks both panels, fetches the median price of each
 * selected tile, and adds it to per-side totals taken before and after a 15% cut, then shows both
 * totals and their difference. The two sides run through mirrored copies of the same methods and
 * share the currency fields.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CSGOApp
{
    public partial class ItemCompare : Form
    {
        /// <summary>
        /// Holds the ID text of whichever inventory was fetched last, so after Get Inventories it
        /// holds the second box's text.
        /// </summary>
        public string steamName;
        /// <summary>
        /// Resolved against the process's current working directory when the form is constructed,
        /// not against the program's own folder.
        /// </summary>
        string settingsFilePath = Directory.GetCurrentDirectory() + "\\Settings.txt";

        /// <summary>
        /// Third line of the settings file, kept as text. It goes into the price URL and selects
        /// the parsing branch, where only "1" and "2" are handled.
        /// </summary>
        private string currency;
        /// <summary>
        /// Unset until a price lookup for currency 1 or 2 succeeds, so a compare with nothing
        /// selected prints totals with no symbol.
        /// </summary>
        private string currencySymbol;

        /// <summary>
        /// Running sums of the selected items' prices for each side. btnCompare_Click zeroes all
        /// four before each pass, so repeated clicks do not accumulate.
        /// </summary>
        private decimal total1;
        private decimal total2;
        private decimal taxTotal1;
        private decimal taxTotal2;

        public ItemCompare()
        {
            InitializeComponent();
        }

        private void ItemCompare_Load(object sender, EventArgs e)
        {
            GetSettings();
        }

        /// <summary>
        /// Expects at least three lines: background colour, text colour for buttons and labels, and
        /// currency code. A missing or shorter file throws here, inside the Load handler.
        /// </summary>
        private void GetSettings()
        {
            //Load previous settings
            string[] lines = System.IO.File.ReadAllLines(settingsFilePath, Encoding.UTF8);
            currency = lines[2];
            this.BackColor = ColorTranslator.FromHtml(lines[0]);
            // Only direct children of the form are recoloured, so the tiles inside the panels keep
            // their rarity colours.
            foreach (Button btn in this.Controls.OfType<Button>())
            {
                btn.ForeColor = ColorTranslator.FromHtml(lines[1]);
            }
            foreach (Label lbl in this.Controls.OfType<Label>())
            {
                lbl.ForeColor = ColorTranslator.FromHtml(lines[1]);
            }
        }

        /// <summary>
        /// Both inventories load one after the other on the UI thread. A failed first request shows
        /// its message, and the second request still runs.
        /// </summary>
        private void btnGetInv_Click(object sender, EventArgs e)
        {
            GetInv1();
            GetInv2();
        }

        /// <summary>
        /// Replaces the left panel's tiles with those parsed from the inventory of the ID in
        /// SteamID1.
        /// </summary>
        public void GetInv1()
        {
            // The old tiles are forms of their own, so they are disposed as well as removed.
            pnlInventory1.Controls.Cast<Control>().ToList().ForEach(c => c.Dispose());
            pnlInventory1.Controls.Clear();
            string url = "https://steamcommunity.com/inventory/";
            string inventory = string.Empty;

            steamName = SteamID1.Text;
            // The ID text is placed in the path as typed, and count asks for up to 5000 items in
            // one response.
            url = url + steamName + "/730/2?l=english&count=5000";

            //Request inventory data from steamcommunity
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "GET";
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                // GetResponse throws for an error status, which is how the Internal Server and Not
                // Found cases reach the catch below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (System.IO.Stream stream = response.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        //Store returned string to this variable
                        inventory = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception a)
            {
                // Errors are matched by the text of the exception. Any other failure shows its
                // message. Each leaves inventory empty.
                if (a.ToString().Contains("Internal Server"))
                {
                    MessageBox.Show("Server Error, Try openeing your inventory in your web browser");
                }
                else if (a.ToString().Contains("Not Found"))
                {
                    MessageBox.Show("SteamID Incorrect");
                }
                else
                {
                    MessageBox.Show("Could not get the inventory: " + a.Message);
                }
            }

            //Go through inventory json and pull skin exterior
            int end = 0;
            // These are four separate cursors. Names, icons, colours and exteriors are each found
            // by searching forward from their own last hit, so the fields are paired only by the
            // order in which they appear in the text.
            int end2 = 0;
            int end3 = 0;
            int end4 = 0;
            int start;
            int start2;
            int start3;
            int start4;
            string wear = "";

            try
            {
                // The loop has no exit condition. It ends when IndexOf returns -1 and Substring
                // throws, and the empty catch below swallows that.
                while (true)
                {
                    // On an empty inventory string this returns -1, and the next search throws at
                    // once, so the panel is left empty.
                    start = inventory.IndexOf("\"name\"", end);
                    end = inventory.IndexOf(",", start);
                    // Worked case: for the text "name":"AK-47", with the first quote at 0, the
                    // comma is at 14 and the value starts at 8. The length is (14-1)-0-8 = 5,
                    // which gives AK-47 without its closing quote.
                    int length = (end - 1) - start - 8;
                    string item = inventory.Substring(start + 8, length);

                    if (!item.Contains("Inspect in Game")) // This is used to not display anything to do with the storage unit
                    {
                        // The icon and colour cursors advance only for items that pass the filter
                        // above, while the name cursor advances for every name.
                        start2 = inventory.IndexOf("\"icon_url\"", end2);
                        end2 = inventory.IndexOf(",", start2);
                        int length2 = (end2 - 13) - start2;
                        // This follows the same pattern as the name. The 12 skips "icon_url":" and
                        // the length drops the closing quote, leaving the value that CompareItem1
                        // places in its image address.
                        string image = inventory.Substring(start2 + 12, length2);
                        start3 = inventory.IndexOf("name_color", end3);
                        end3 = inventory.IndexOf("market", start3);
                        int length3 = (end3 - 32) - start3;
                        // The rarity is a fixed-offset slice between the next name_color and the
                        // following market. CompareItem1 only tests it with Contains, so extra
                        // characters around the rarity name do not change the colour.
                        string rarity = inventory.Substring(start3 + 29, length3);

                        // Only an "Exterior:" between this item's icon and its name is its own, so
                        // an item without one, such as a sticker or an agent, gets the sentinel.
                        start4 = inventory.IndexOf("Exterior:", end2);
                        if (start4 >= 0 && start4 < start && !item.Contains("Case") && !item.Contains("Graffiti")) //Some items like graffiti for some reason return wear rarity so need to blank them out so they aren't added to the inventory list
                        {
                            // The 10 skips "Exterior:" and the space after it.
                            end4 = inventory.IndexOf("\"", start4);
                            int length4 = (end4 - start4 - 10);
                            wear = inventory.Substring(start4 + 10, length4);
                        }
                        else
                        {
                            wear = "NULL";
                        }

                        // Only items with an exterior become tiles, and names containing Music are
                        // also left out.
                        if (wear != "NULL" && !item.Contains("Music"))
                        {
                            // The fields must be set before Show, because the tile copies them
                            // into its labels and picks its colour in its Load handler, which runs
                            // then.
                            CompareItem1 childForm = new CompareItem1();
                            childForm.item = item;
                            childForm.image = image;
                            childForm.rarity = rarity;
                            childForm.wear = wear;
                            // A Form must stop being top level before it can be added to another
                            // control's Controls; otherwise Add throws.
                            childForm.TopLevel = false;
                            pnlInventory1.Controls.Add(childForm);
                            childForm.Dock = DockStyle.Top;
                            childForm.Show();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of GetInv1 that reads SteamID2 and fills pnlInventory2. Any change to the request
        /// or the parsing has to be made in both methods.
        /// </summary>
        public void GetInv2()
        {
            // The old tiles are forms of their own, so they are disposed as well as removed.
            pnlInventory2.Controls.Cast<Control>().ToList().ForEach(c => c.Dispose());
            pnlInventory2.Controls.Clear();
            string url = "https://steamcommunity.com/inventory/";
            string inventory = string.Empty;

            steamName = SteamID2.Text;
            url = url + steamName + "/730/2?l=english&count=5000";

            //Request inventory data from steamcommunity
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "GET";
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (System.IO.Stream stream = response.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        //Store returned string to this variable
                        inventory = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception a)
            {
                // Uses the same text matching as GetInv1. Each branch leaves inventory empty, and
                // the parse below then ends on its first search.
                if (a.ToString().Contains("Internal Server"))
                {
                    MessageBox.Show("Server Error, Try openeing your inventory in your web browser");
                }
                else if (a.ToString().Contains("Not Found"))
                {
                    MessageBox.Show("SteamID Incorrect");
                }
                else
                {
                    MessageBox.Show("Could not get the inventory: " + a.Message);
                }
            }

            //Go through inventory json and pull skin exterior
            int end = 0;
            int end2 = 0;
            int end3 = 0;
            int end4 = 0;
            int start;
            int start2;
            int start3;
            int start4;
            string wear = "";

            try
            {
                // As in GetInv1, this loop ends only when a search misses and the empty catch
                // swallows the throw.
                while (true)
                {
                    start = inventory.IndexOf("\"name\"", end);
                    end = inventory.IndexOf(",", start);
                    int length = (end - 1) - start - 8;
                    string item = inventory.Substring(start + 8, length);

                    if (!item.Contains("Inspect in Game")) // This is used to not display anything to do with the storage unit
                    {
                        start2 = inventory.IndexOf("\"icon_url\"", end2);
                        end2 = inventory.IndexOf(",", start2);
                        int length2 = (end2 - 13) - start2;
                        string image = inventory.Substring(start2 + 12, length2);
                        start3 = inventory.IndexOf("name_color", end3);
                        end3 = inventory.IndexOf("market", start3);
                        int length3 = (end3 - 32) - start3;
                        string rarity = inventory.Substring(start3 + 29, length3);

                        start4 = inventory.IndexOf("Exterior:", end2);
                        if (start4 >= 0 && start4 < start && !item.Contains("Case") && !item.Contains("Graffiti")) //Some items like graffiti for some reason return wear rarity so need to blank them out so they aren't added to the inventory list
                        {
                            end4 = inventory.IndexOf("\"", start4);
                            int length4 = (end4 - start4 - 10);
                            wear = inventory.Substring(start4 + 10, length4);
                        }
                        else
                        {
                            wear = "NULL";
                        }

                        // Same tile rules as GetInv1: an exterior is required, Music is excluded,
                        // and the fields are set before Show.
                        if (wear != "NULL" && !item.Contains("Music"))
                        {
                            CompareItem1 childForm = new CompareItem1();
                            childForm.item = item;
                            childForm.image = image;
                            childForm.rarity = rarity;
                            childForm.wear = wear;
                            childForm.TopLevel = false;
                            pnlInventory2.Controls.Add(childForm);
                            childForm.Dock = DockStyle.Top;
                            childForm.Show();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prices every selected tile on both sides, with one synchronous request per tile, then
        /// rewrites all result labels.
        /// </summary>
        private void btnCompare_Click(object sender, EventArgs e)
        {
            total1 = 0;
            total2 = 0;
            taxTotal1 = 0;
            taxTotal2 = 0;

            foreach (Control control in pnlInventory1.Controls)
            {
                // Every control that GetInv1 and GetInv2 put in the panels is a CompareItem1,
                // which this cast relies on.
                CompareItem1 item = (CompareItem1)control;
                if (item.IsSelected())
                {
                    // Builds the market name as the item name plus its wear in parentheses. For
                    // example, AK-47 | Redline with Field-Tested becomes AK-47 | Redline
                    // (Field-Tested).
                    GetSkinData1(item.GetItem() + " (" + item.GetWear() + ")");
                }
            }

            foreach (Control control in pnlInventory2.Controls)
            {
                CompareItem1 item = (CompareItem1)control;
                if (item.IsSelected())
                {
                    GetSkinData2(item.GetItem() + " (" + item.GetWear() + ")");
                }
            }

            lblPrice1.Text = "Total = " + currencySymbol + total1.ToString() + System.Environment.NewLine;
            lblPrice2.Text = "Total = " + currencySymbol + total2.ToString() + System.Environment.NewLine;

            lblSteamTaxPrice1.Text = "After Steam Tax = " + currencySymbol + taxTotal1.ToString();
            lblSteamTaxPrice2.Text = "After Steam Tax = " + currencySymbol + taxTotal2.ToString();

            // The difference uses the totals before the cut and is the left side minus the right:
            // 5.20 and 7.00 give -1.80.
            lblDifferecnce.Text = "Difference: " + currencySymbol + decimal.Subtract(total1, total2).ToString();
        }

        /// <summary>
        /// Looks up one item's price for the left side and adds it to total1 and taxTotal1. Any
        /// failure, including a missing field, shows the exception and adds nothing.
        /// </summary>
        private void GetSkinData1(string fullSkinName)
        {
            // currency comes straight from the settings file, and the item name is appended as
            // built by btnCompare_Click.
            String url = "https://steamcommunity.com/market/priceoverview/?currency="  + currency + "&appid=730&market_hash_name=";
            url = url + fullSkinName;

            //Get all the skin data from here
            try
            {
                HttpWebRequest price = (HttpWebRequest)WebRequest.Create(url);

                price.Method = "GET";
                price.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36";
                price.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                HttpWebResponse priceResponse = (HttpWebResponse)price.GetResponse();
                string priceData = string.Empty;

                using (System.IO.Stream stream = priceResponse.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        priceData = reader.ReadToEnd();
                    }
                }

                //Whether the price lookup succeeded
                int start = priceData.IndexOf("success");
                // Worked case: in "success":true, the word starts at index s and the value at s+9,
                // after success, its quote and its colon. The comma is at s+13, so a length of
                // 13-9 = 4 gives true.
                int end = priceData.IndexOf(",", start);
                int length = (end - start) - 9;
                string success = priceData.Substring(start + 9, length);

                // Overwritten for each selected item, so it shows the outcome of the last lookup
                // only.
                lblSuccess1.Text = "Success = " + success + System.Environment.NewLine;

                // This default is used when currency is neither 1 nor 2. No parsing happens, and
                // each item then counts as 2.
                string marketPrice = "2";

                //Market Price
                if (currency == "2")
                {
                    // If the response has no median_price, the -1 from this search makes the next
                    // IndexOf throw, and the item is skipped through the catch.
                    int start2 = priceData.IndexOf("median_price");
                    int end2 = priceData.IndexOf("}", start2);
                    int length2 = (end2 - 1) - start2 - 21;
                    marketPrice = priceData.Substring(start2 + 21, length2);
                    currencySymbol = "£";
                }
                // The two branches differ only in the offsets used to cut the price after
                // median_price and in the symbol they set.
                if (currency == "1")
                {
                    int start2 = priceData.IndexOf("median_price");
                    int end2 = priceData.IndexOf("}", start2);
                    int length2 = (end2 - 1) - start2 - 16;
                    marketPrice = priceData.Substring(start2 + 16, length2);
                    currencySymbol = "$";
                }

                // The price is raised to a 0.03 floor, which also catches negative amounts.
                // Steam writes the price with a decimal dot, so it is read in the invariant
                // culture, and a leftover symbol throws and goes to the catch.
                if (Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture) < 0.03m)
                {
                    marketPrice = "0.03";
                }

                //Add price to running total
                total1 = total1 + Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture);

                decimal afterTax = Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture);
                // The cut is 15%, rounded to two places with the default to-even rounding. For
                // example, 1.00 gives 0.85, and 0.10 gives 0.085, which rounds to 0.08.
                afterTax = Math.Round(afterTax - (afterTax * 0.15m), 2);
                // After the floor, this only matches exactly 0.03, which is credited as 0.01 after
                // the cut. For example, a listed 0.02 adds 0.03 to total1 and 0.01 to taxTotal1.
                if (Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture) <= 0.03m)
                {
                    afterTax = 0.01m;
                }
                taxTotal1 = taxTotal1 + afterTax;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
        }

        /// <summary>
        /// Mirror of GetSkinData1 that writes lblSuccess2, total2 and taxTotal2. Both methods must
        /// be changed together, and both write the shared currencySymbol.
        /// </summary>
        private void GetSkinData2(string fullSkinName)
        {
            String url = "https://steamcommunity.com/market/priceoverview/?currency=" + currency + "&appid=730&market_hash_name=";
            url = url + fullSkinName;

            //Get all the skin data from here
            try
            {
                HttpWebRequest price = (HttpWebRequest)WebRequest.Create(url);

                price.Method = "GET";
                price.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36";
                price.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                HttpWebResponse priceResponse = (HttpWebResponse)price.GetResponse();
                string priceData = string.Empty;

                using (System.IO.Stream stream = priceResponse.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        priceData = reader.ReadToEnd();
                    }
                }

                //Whether the price lookup succeeded
                int start = priceData.IndexOf("success");
                int end = priceData.IndexOf(",", start);
                int length = (end - start) - 9;
                string success = priceData.Substring(start + 9, length);

                lblSuccess2.Text = "Success = " + success + System.Environment.NewLine;

                // Same fallback as in GetSkinData1 for a currency other than 1 or 2.
                string marketPrice = "2";

                //Market Price
                if (currency == "2")
                {
                    int start2 = priceData.IndexOf("median_price");
                    int end2 = priceData.IndexOf("}", start2);
                    int length2 = (end2 - 1) - start2 - 21;
                    marketPrice = priceData.Substring(start2 + 21, length2);
                    currencySymbol = "£";
                }

                if (currency == "1")
                {
                    int start2 = priceData.IndexOf("median_price");
                    int end2 = priceData.IndexOf("}", start2);
                    int length2 = (end2 - 1) - start2 - 16;
                    marketPrice = priceData.Substring(start2 + 16, length2);
                    currencySymbol = "$";
                }

                // Same 0.03 floor as GetSkinData1. A price that does not parse in the invariant
                // culture throws and lands in the catch.
                if (Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture) < 0.03m)
                {
                    marketPrice = "0.03";
                }

                //Add price to running total
                total2 = total2 + Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture);

                decimal afterTax = Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture);
                // Same 15% cut and to-even rounding: 2.50 gives 2.125, which rounds to 2.12.
                afterTax = Math.Round(afterTax - (afterTax * 0.15m), 2);
                if (Convert.ToDecimal(marketPrice, CultureInfo.InvariantCulture) <= 0.03m)
                {
                    afterTax = 0.01m;
                }
                // The totals keep growing across calls within one compare and are reset only by
                // btnCompare_Click.
                taxTotal2 = taxTotal2 + afterTax;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
        }
    }
}
