/*
 * Runs APICalls against the SteamServer from stubs/SteamStub: SteamStubFixture starts one server
 * per test class on a free loopback port and points the static steamURL at it, and Dispose stops
 * it. The tests check medians in two cultures, the "r" and "v" markers, listings, inventory
 * filtering and profile lookups, together with their null cases.
 */
using System;
using System.Net;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using Xunit;
using SteamStub;
using static CSGOApp.APICalls;

namespace CSGOApp.Tests
{
    /// <summary>
    /// Starts stubs/SteamStub on a free loopback port and points APICalls at it.
    /// </summary>
    public class SteamStubFixture : IDisposable
    {
        private SteamServer server = new SteamServer();

        public SteamStubFixture()
        {
            // Binding port 0 lets the system pick a free port; the probe is stopped at once so
            // that HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            server.Start("http://127.0.0.1:" + port + "/");
            steamURL = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    public class APICallsTests : IClassFixture<SteamStubFixture>
    {
        private const string alice = "76561198000000001";

        [Fact]
        public void GetSkinMedVolGivesMedianAndVolumeAsNumbersOfTheCurrentCulture()
        {
            // The culture is saved and restored because GetSkinMedVol formats the median with the
            // thread's culture, and the change must not leak into other tests.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Tuple<string, string> dollars = GetSkinMedVol("AWP | Dragon Lore (Factory New)", 1);
                // The server writes "$8,456.78", which filters to "8,456.78"; the last separator
                // is '.' with two digits after it, so "8,456" becomes "8456" and the result is
                // 8456.78.
                Assert.Equal(8456.78M, decimal.Parse(dollars.Item1));
                Assert.Equal("2", dollars.Item2);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Tuple<string, string> euros = GetSkinMedVol("StatTrak™ AK-47 | Redline (Field-Tested)", 3);
                // In euros the server writes "42,02€"; the ',' has two digits after it, so it is
                // read as the decimal point, and the de-DE result "42,02" parses back under the
                // same culture.
                Assert.Equal(42.02f, float.Parse(euros.Item1));
                Assert.Equal("87", euros.Item2);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GetSkinMedVolMarksUnknownNamesAndItemsWithoutSales()
        {
            // An unknown name gets status 500, so Request throws and the catch gives "r"; the
            // second name is known but has no median, which gives "v".
            Assert.Equal(new Tuple<string, string>(null, "r"), GetSkinMedVol("AK-47 | Nothing (Field-Tested)", 1));
            Assert.Equal(new Tuple<string, string>(null, "v"), GetSkinMedVol("M4A4 | Howl (Factory New)", 2));
        }

        [Fact]
        public void GetSkinImgRarGivesTheListingsIconAndTypeAndNothingForAnUnknownName()
        {
            Assert.Equal(new Tuple<string, string>(steamURL + "/economy/image/ak47_redline_ft", "Classified Rifle"), GetSkinImgRar("AK-47 | Redline (Field-Tested)"));
            Assert.Equal(new Tuple<string, string>(null, null), GetSkinImgRar("AK-47 | Nothing (Field-Tested)"));
        }

        [Fact]
        public void GetInvGivesEveryItemOrOnlyTheSkins()
        {
            List<Item> all = GetInv(alice, false);
            Assert.Equal(new[] { "AK-47 | Redline", "StatTrak™ AK-47 | Redline", "Chroma 2 Case", "Music Kit | Darude, Moments CS:GO" }, all.Select(i => i.itemName));
            Assert.Equal(new[] { "Field-Tested", "Field-Tested", "", "" }, all.Select(i => i.condition));
            Assert.Equal("StatTrak™ Classified Rifle", all[1].rarity);
            Assert.Equal(steamURL + "/economy/image/chroma_2_case", all[2].imgURL);

            Assert.Equal(new[] { "AK-47 | Redline", "StatTrak™ AK-47 | Redline" }, GetInv(alice, true).Select(i => i.itemName));
        }

        [Fact]
        public void GetInvGivesNullForAPrivateOrUnknownInventoryAndEmptyForAnEmptyOne()
        {
            // A private inventory answers 403 and an unknown one 404; both make Request throw, so
            // GetInv returns null, while an empty one answers 200 without assets and gives an
            // empty list.
            Assert.Null(GetInv("76561198000000003", false));
            Assert.Null(GetInv("76561198000000099", true));
            Assert.Empty(GetInv("76561198000000004", false));
        }

        [Fact]
        public void GetFriendGivesTheProfileOrNull()
        {
            Friend bob = GetFriend("76561198000000002");
            Assert.Equal("Bob", bob.username);
            Assert.Equal("76561198000000002", bob.steamID);
            Assert.Equal(steamURL + "/avatars/76561198000000002_medium.png", bob.iconURL);
            Assert.Equal(steamURL + "/profiles/76561198000000002", bob.profileURL);

            Assert.Null(GetFriend("76561198000000099"));
            // An empty ID makes the path /profiles/, which the server splits into a single part
            // and answers with 404, so GetFriend returns null.
            Assert.Null(GetFriend(""));
        }

        [Fact]
        public void GetFriendsGivesTheFriendsOrNull()
        {
            Assert.Equal(new[] { "Bob", "Carol" }, GetFriends(alice).Select(f => f.username));
            Assert.Null(GetFriends("76561198000000099"));
        }
    }
}
