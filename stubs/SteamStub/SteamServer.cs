// A stand-in for Steam Community, for runs and tests where it can't be reached. It answers the
// inventory, price, listing and profile requests that CSGOApp's APICalls makes, in the shapes
// Steam Community gives them, computed from steam.json beside it.
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SteamStub
{
    public class SteamServer
    {
        /// <summary>
        /// The one placeholder answered for every item image and avatar: a blank 1x1 PNG.
        /// </summary>
        private static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        private HttpListener listener = new HttpListener();
        private JObject data;

        public SteamServer()
        {
            data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "steam.json")));
        }

        /// <summary>
        /// Listens on a loopback prefix such as http://127.0.0.1:5000/ and answers on a background
        /// thread, one request at a time.
        /// </summary>
        public void Start(string _prefix)
        {
            listener.Prefixes.Add(_prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Send(context, 500, "text/plain", e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext _context)
        {
            string raw = _context.Request.RawUrl;
            int q = raw.IndexOf('?');
            string[] parts = (q < 0 ? raw : raw.Substring(0, q)).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Unescape).ToArray();
            Dictionary<string, string> query = (q < 0 ? "" : raw.Substring(q + 1)).Split('&').Where(p => p.Contains('='))
                .ToDictionary(p => Unescape(p.Substring(0, p.IndexOf('='))), p => Unescape(p.Substring(p.IndexOf('=') + 1)));
            string host = _context.Request.Url.GetLeftPart(UriPartial.Authority);
            string path = string.Join("/", parts);

            if (parts.Length == 4 && parts[0] == "inventory" && parts[2] == "730" && parts[3] == "2")
                Inventory(_context, parts[1]);
            else if (path == "market/priceoverview")
                PriceOverview(_context, query["market_hash_name"], query.ContainsKey("currency") ? query["currency"] : "1");
            else if (parts.Length == 5 && parts[0] == "market" && parts[1] == "listings" && parts[2] == "730" && parts[4] == "render")
                Listing(_context, parts[3]);
            else if (parts.Length == 2 && parts[0] == "profiles")
                Profile(_context, parts[1], host);
            else if (parts.Length == 3 && parts[0] == "profiles" && parts[2] == "friends")
                FriendsList(_context, parts[1]);
            else if (parts.Length > 1 && (parts[0] == "economy" && parts[1] == "image" || parts[0] == "avatars"))
                Send(_context, 200, "image/png", blankPng);
            else
                Send(_context, 404, "text/plain", "Not Found");
        }

        private static string Unescape(string _text)
        {
            return Uri.UnescapeDataString(_text.Replace('+', ' '));
        }

        private JObject FindItem(string _marketHashName)
        {
            return data["items"].Cast<JObject>().FirstOrDefault(i => (string)i["name"] == _marketHashName);
        }

        /// <summary>
        /// The classid of an item is its place in steam.json, so equal items share one
        /// description, as on Steam.
        /// </summary>
        private string ClassID(JObject _item)
        {
            return (data["items"].ToList().IndexOf(_item) + 1).ToString();
        }

        /// <summary>
        /// Steam honours the count and language values of the query and pages a large inventory
        /// with more_items and last_assetid, while this stub ignores the query and returns every
        /// item in one answer.
        /// </summary>
        private void Inventory(HttpListenerContext _context, string _steamID)
        {
            JProperty inventory = ((JObject)data["inventories"]).Property(_steamID);
            if (inventory == null)
            {
                Send(_context, 404, "application/json", "null");
                return;
            }
            if (inventory.Value.Type == JTokenType.Null)
            {
                Send(_context, 403, "application/json", "null");
                return;
            }

            JArray assets = new JArray();
            JArray descriptions = new JArray();
            foreach (string name in inventory.Value)
            {
                JObject item = FindItem(name);
                string classID = ClassID(item);
                // Every instanceid here is "0", while Steam gives many items a nonzero one, so
                // GetInv's match on classid and instanceid together only meets zero.
                assets.Add(new JObject { ["appid"] = 730, ["contextid"] = "2", ["assetid"] = (assets.Count + 1).ToString(), ["classid"] = classID, ["instanceid"] = "0", ["amount"] = "1" });
                if (descriptions.Any(d => (string)d["classid"] == classID))
                    continue;

                string exterior = (string)item["exterior"];
                JArray tags = new JArray();
                if (exterior != null)
                    tags.Add(new JObject { ["category"] = "Exterior", ["internal_name"] = "WearCategory", ["localized_category_name"] = "Exterior", ["localized_tag_name"] = exterior });
                tags.Add(new JObject { ["category"] = "Rarity", ["internal_name"] = "Rarity", ["localized_category_name"] = "Quality", ["localized_tag_name"] = item["rarity"] });
                descriptions.Add(new JObject
                {
                    ["appid"] = 730,
                    ["classid"] = classID,
                    ["instanceid"] = "0",
                    ["icon_url"] = item["icon"],
                    ["tradable"] = 1,
                    // The inventory names an item without its exterior, which only the market
                    // hash name carries.
                    ["name"] = exterior == null ? name : name.Substring(0, name.Length - exterior.Length - 3),
                    ["market_hash_name"] = name,
                    ["type"] = item["type"],
                    ["marketable"] = 1,
                    ["tags"] = tags
                });
            }

            JObject answer = new JObject();
            if (assets.Count > 0)
            {
                answer["assets"] = assets;
                answer["descriptions"] = descriptions;
            }
            answer["total_inventory_count"] = assets.Count;
            answer["success"] = 1;
            answer["rwgrsn"] = -2;
            Send(_context, 200, "application/json", answer.ToString(Formatting.None));
        }

        /// <summary>
        /// Converts a USD price at a fixed rate and writes it as Steam does: "$1,234.56",
        /// "£1,234.56" or "1.234,56€". Any other currency number is answered in dollars.
        /// </summary>
        private static string Price(decimal _usd, string _currency)
        {
            switch (_currency)
            {
                case "2":
                    return "£" + Math.Round(_usd * 0.79M, 2).ToString("#,##0.00", CultureInfo.InvariantCulture);
                case "3":
                    NumberFormatInfo euro = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
                    return Math.Round(_usd * 0.92M, 2).ToString("#,##0.00", euro) + "€";
                default:
                    return "$" + _usd.ToString("#,##0.00", CultureInfo.InvariantCulture);
            }
        }

        private void PriceOverview(HttpListenerContext _context, string _marketHashName, string _currency)
        {
            JObject item = FindItem(_marketHashName);
            if (item == null)
            {
                Send(_context, 500, "application/json", "{\"success\":false}");
                return;
            }

            JObject answer = new JObject { ["success"] = true };
            if (item["lowest"].Type != JTokenType.Null)
                answer["lowest_price"] = Price((decimal)item["lowest"], _currency);
            if (item["volume"].Type != JTokenType.Null)
                answer["volume"] = ((int)item["volume"]).ToString("#,##0", CultureInfo.InvariantCulture);
            if (item["median"].Type != JTokenType.Null)
                answer["median_price"] = Price((decimal)item["median"], _currency);
            Send(_context, 200, "application/json", answer.ToString(Formatting.None));
        }

        /// <summary>
        /// An item that is listed (it has a lowest price) gets one listing; any other name gets
        /// Steam's empty answer, whose assets are an empty array.
        /// </summary>
        private void Listing(HttpListenerContext _context, string _marketHashName)
        {
            JObject item = FindItem(_marketHashName);
            // The start, count and currency values of the query are ignored and the one listing
            // carries no price, unlike Steam's render answer, which pages by start and count and
            // prices its listings in the asked currency.
            JObject answer = new JObject { ["success"] = true, ["start"] = 0, ["pagesize"] = 1 };
            if (item == null || item["lowest"].Type == JTokenType.Null)
            {
                answer["total_count"] = 0;
                answer["results_html"] = "<div class=\"market_listing_table_message\">There are no listings for this item.</div>";
                answer["listinginfo"] = new JArray();
                answer["assets"] = new JArray();
            }
            else
            {
                JObject asset = new JObject { ["appid"] = 730, ["contextid"] = "2", ["id"] = "1", ["classid"] = ClassID(item), ["instanceid"] = "0", ["amount"] = "1", ["icon_url"] = item["icon"], ["market_hash_name"] = item["name"], ["type"] = item["type"] };
                answer["total_count"] = 1;
                answer["results_html"] = "";
                answer["listinginfo"] = new JObject { ["1"] = new JObject { ["listingid"] = "1", ["asset"] = new JObject { ["appid"] = 730, ["contextid"] = "2", ["id"] = "1", ["amount"] = "1" } } };
                answer["assets"] = new JObject { ["730"] = new JObject { ["2"] = new JObject { ["1"] = asset } } };
            }
            Send(_context, 200, "application/json", answer.ToString(Formatting.None));
        }

        /// <summary>
        /// Steam's answer to an XML request for a profile that does not exist.
        /// </summary>
        private static XElement NotFound()
        {
            return new XElement("response", new XElement("error", new XCData("The specified profile could not be found.")));
        }

        private void Profile(HttpListenerContext _context, string _steamID, string _host)
        {
            JToken profile = data["profiles"][_steamID];
            // Only the ID, the name and three avatar addresses are given, while Steam's profile
            // XML also carries fields such as onlineState and privacyState.
            XElement answer = profile == null ? NotFound() : new XElement("profile",
                new XElement("steamID64", _steamID),
                new XElement("steamID", new XCData((string)profile["name"])),
                new XElement("avatarIcon", new XCData(_host + "/avatars/" + _steamID + ".png")),
                new XElement("avatarMedium", new XCData(_host + "/avatars/" + _steamID + "_medium.png")),
                new XElement("avatarFull", new XCData(_host + "/avatars/" + _steamID + "_full.png")));
            SendXml(_context, answer);
        }

        private void FriendsList(HttpListenerContext _context, string _steamID)
        {
            JToken profile = data["profiles"][_steamID];
            XElement answer = profile == null ? NotFound() : new XElement("friendsList",
                new XElement("steamID64", _steamID),
                new XElement("steamID", new XCData((string)profile["name"])),
                new XElement("friends", profile["friends"].Select(f => new XElement("friend", (string)f))));
            SendXml(_context, answer);
        }

        private static void SendXml(HttpListenerContext _context, XElement _answer)
        {
            Send(_context, 200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + _answer.ToString());
        }

        private static void Send(HttpListenerContext _context, int _status, string _contentType, string _body)
        {
            Send(_context, _status, _contentType, Encoding.UTF8.GetBytes(_body));
        }

        private static void Send(HttpListenerContext _context, int _status, string _contentType, byte[] _body)
        {
            _context.Response.StatusCode = _status;
            _context.Response.ContentType = _contentType;
            _context.Response.ContentLength64 = _body.Length;
            _context.Response.OutputStream.Write(_body, 0, _body.Length);
            _context.Response.Close();
        }
    }
}
