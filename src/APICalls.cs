using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using System.Windows.Media;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CSGOApp
{
    /// <summary>
    /// Every Steam Community request of the program goes through this class.
    /// </summary>
    public static class APICalls
    {
        /// <summary>
        /// STEAM_URL points the program at another address, such as stubs/SteamStub.
        /// </summary>
        public static string steamURL = (Environment.GetEnvironmentVariable("STEAM_URL") ?? "https://steamcommunity.com").TrimEnd('/');

        /// <summary>
        /// Holds no WPF type in its fields, so the lookups also run where WPF is missing; only img
        /// builds the image.
        /// </summary>
        public class Item
        {
            public string itemName;
            public string condition;
            public string rarity;
            public string imgURL;

            public ImageSource img
            {
                get { return MainWindow.ImageFromUrl(imgURL); }
            }
        }

        /// <summary>
        /// Friends.txt stores a JSON list of these under the field names.
        /// </summary>
        public class Friend
        {
            public string username;
            public string steamID;
            public string iconURL;
            public string profileURL;
        }

        /// <summary>
        /// Gives the text at _url; throws a WebException when the server answers with an error
        /// status.
        /// </summary>
        public static string Request(string _url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36";
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Returns null when the inventory cannot be read, and an empty list for an empty one.
        /// _skinsOnly keeps only the items that have an exterior.
        /// </summary>
        public static List<Item> GetInv(string _steamID, bool _skinsOnly)
        {
            JObject inv;
            try
            {
                inv = JObject.Parse(Request(steamURL + "/inventory/" + _steamID + "/730/2?l=english&count=5000"));
            }
            catch
            {
                return null;
            }

            List<Item> items = new List<Item>();
            if (inv["assets"] == null || inv["descriptions"] == null)
                return items;

            foreach (JToken asset in inv["assets"])
            {
                JToken desc = inv["descriptions"].First(d => (string)d["classid"] == (string)asset["classid"] && (string)d["instanceid"] == (string)asset["instanceid"]);
                JToken exterior = desc["tags"]?.FirstOrDefault(t => (string)t["category"] == "Exterior");
                if (_skinsOnly && exterior == null)
                    continue;

                items.Add(new Item
                {
                    itemName = (string)desc["name"],
                    condition = exterior == null ? "" : (string)exterior["localized_tag_name"],
                    rarity = (string)desc["type"],
                    imgURL = steamURL + "/economy/image/" + (string)desc["icon_url"]
                });
            }
            return items;
        }

        public static Tuple<string, string> GetSkinMedVol(string _marketHashName)
        {
            return GetSkinMedVol(_marketHashName, Settings.currency);
        }

        /// <summary>
        /// Gives the median as a plain number in the current culture and the volume, (null, "r")
        /// for a name Steam does not know and (null, "v") for an item without a median.
        /// </summary>
        public static Tuple<string, string> GetSkinMedVol(string _marketHashName, int _currency)
        {
            JObject price;
            try
            {
                price = JObject.Parse(Request(steamURL + "/market/priceoverview/?currency=" + _currency + "&appid=730&market_hash_name=" + Uri.EscapeDataString(_marketHashName)));
            }
            catch
            {
                return new Tuple<string, string>(null, "r");
            }
            if (price["success"]?.Value<bool>() != true)
                return new Tuple<string, string>(null, "r");
            if (price["median_price"] == null)
                return new Tuple<string, string>(null, "v");

            // Steam writes "$1,234.56" or "1.234,56€": a separator with at most two digits after
            // it is the decimal one, and every other character but the digits goes.
            string median = new string(((string)price["median_price"]).Where(c => char.IsDigit(c) || c == '.' || c == ',').ToArray());
            int sep = median.LastIndexOfAny(new char[] { '.', ',' });
            if (sep < 0 || median.Length - sep > 3)
                sep = median.Length;
            string number = median.Substring(0, sep).Replace(".", "").Replace(",", "");
            if (sep < median.Length - 1)
                number += "." + median.Substring(sep + 1);
            decimal value = decimal.Parse(number, CultureInfo.InvariantCulture);
            return new Tuple<string, string>(value.ToString(), (string)price["volume"]);
        }

        /// <summary>
        /// Gives the image address and the type of the item's first market listing, or (null,
        /// null) when it has none.
        /// </summary>
        public static Tuple<string, string> GetSkinImgRar(string _marketHashName)
        {
            try
            {
                JObject listing = JObject.Parse(Request(steamURL + "/market/listings/730/" + Uri.EscapeDataString(_marketHashName) + "/render/?start=0&count=1&currency=1&format=json"));
                // The assets are nested by app, context and asset id; an item without listings has
                // an empty array instead.
                JToken asset = ((JObject)listing["assets"]["730"]["2"]).Properties().First().Value;
                return new Tuple<string, string>(steamURL + "/economy/image/" + (string)asset["icon_url"], (string)asset["type"]);
            }
            catch
            {
                return new Tuple<string, string>(null, null);
            }
        }

        /// <summary>
        /// Returns null for an unknown, empty or unreadable SteamID.
        /// </summary>
        public static Friend GetFriend(string _steamID)
        {
            try
            {
                XElement profile = XElement.Parse(Request(steamURL + "/profiles/" + _steamID + "/?xml=1"));
                if (profile.Name != "profile")
                    return null;
                return new Friend
                {
                    username = (string)profile.Element("steamID"),
                    steamID = (string)profile.Element("steamID64"),
                    iconURL = (string)profile.Element("avatarMedium"),
                    profileURL = steamURL + "/profiles/" + (string)profile.Element("steamID64")
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for an unknown, empty or unreadable SteamID; friends whose profile cannot
        /// be read are left out.
        /// </summary>
        public static List<Friend> GetFriends(string _steamID)
        {
            XElement friendsList;
            try
            {
                friendsList = XElement.Parse(Request(steamURL + "/profiles/" + _steamID + "/friends/?xml=1"));
            }
            catch
            {
                return null;
            }
            if (friendsList.Name != "friendsList")
                return null;

            return friendsList.Descendants("friend").Select(f => GetFriend(f.Value)).Where(f => f != null).ToList();
        }
    }
}
