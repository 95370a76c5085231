/*
 * Sets up the main window: it offers an update if one is out, makes sure the data files exist,
 * reads the settings, and then wires the sidebar grids as navigation buttons that load pages into
 * the Main frame. Hover and press colours come from hex strings converted to brushes. The
 * navigation buttons share the btns list, so only one of them stays highlighted as selected. The
 * static helpers for rarity colours, images from URLs and currency symbols are used by pages such
 * as Market.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        readonly string version = "v0.8";

        /// <summary>
        /// These paths are built from the process's current working directory, not from the
        /// executable's folder, so the files resolve relative to wherever the app was started.
        /// </summary>
        public static string skinFilePath = Directory.GetCurrentDirectory() + @"\Skins.txt";
        public static string settingsFilePath = Directory.GetCurrentDirectory() + @"\Settings.txt";
        public static string friendsFilePath = Directory.GetCurrentDirectory() + @"\Friends.txt";
        public static string weaponFilePath = Directory.GetCurrentDirectory() + @"\Weapons.txt";

        /// <summary>
        /// Holds one entry for each navigation grid registered by SetupLockButton; FindBtn and the
        /// Selected helper both search it.
        /// </summary>
        private List<Btn> btns = new List<Btn>();
        
        public MainWindow()
        {
            InitializeComponent();
            CheckUpdate();
            // The order matters: LoadSettings reads the settings file that CheckFiles may create,
            // and SetupUI branches on Settings.pagePersistence, which LoadSettings sets.
            CheckFiles();
            LoadSettings();
            SetupUI();
        }

        private Market market;
        private Inventory inventory;
        private Friends friends;
        private InvCompare invCompare;
        private MarketCompare marketCompare;
        private StoredFriends storedFriends;

        /// <summary>
        /// Downloads the remote README and offers the update download unless the README contains
        /// this build's version string. When the README can't be read, nothing is offered.
        /// </summary>
        private void CheckUpdate()
        {
            var text = "";
            try
            {
                text = APICalls.Request("https://updates.example/CSGOapp/master/README.md");
            }
            catch
            {
                return;
            }

            if (text.Contains(version))
            {
                txtVersion.Text = "Latest Release: " + version;
            }
            else
            {
                txtVersion.Text = "New Version Available";
                var msgBoxText = "New Version Available. Do you want to update the application?";
                var result = MessageBox.Show(msgBoxText, "Update", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    Process.Start("https://updates.example/CSGOapp/master/CSGOApp.exe");
                    // This runs in the constructor, and a window closed before it is shown can't
                    // be shown, so it closes once it has loaded.
                    Loaded += (s, e) => this.Close();
                }
            }
        }

        /// <summary>
        /// Files that already exist are left untouched; new skin and friends files start empty, and
        /// the weapons file is not created here.
        /// </summary>
        private void CheckFiles()
        {
            if (!File.Exists(skinFilePath))
            {
                using (FileStream fs = File.Create(skinFilePath)) { };
            }
            if (!File.Exists(friendsFilePath))
            {

                using (FileStream fs = File.Create(friendsFilePath)) { };
            }
            if (!File.Exists(settingsFilePath))
            {

                using (StreamWriter sw = File.CreateText(settingsFilePath))
                {
                    // The first line is the currency code that LoadSettings parses as an int (1
                    // shows "$"), and the second is the page-persistence flag, parsed as a bool.
                    sw.WriteLine(1);
                    sw.WriteLine("false");
                }
            }
        }

        private void SetupUI()
        {
            SetupButton(btnClose, "#F16F7A", "#121b26", "#E81123");
            // Cancels back and forward navigation in the frame, so pages change only through the
            // sidebar buttons.
            Main.Navigating += (s, e) => e.Cancel = e.NavigationMode == NavigationMode.Back || e.NavigationMode == NavigationMode.Forward;
            SetupLockButton(btnMarket, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnInv, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnFriends, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnInvCompare, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnMarketCompare, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnStoredFriends, "#121b26", "#1B2838", "#25364d");
            SetupLockButton(btnSettings, "#121b26", "#1B2838", "#25364d");

            btnClose.MouseUp += (s, e) => this.Close();

            // With persistence off, every click builds a fresh page, so any state entered on the
            // previous page is lost; the Settings page is rebuilt on each click in both branches.
            if (!Settings.pagePersistence)
            {
                btnMarket.MouseDown += (s, e) => { Main.Content = new Market(); };
                btnInv.MouseDown += (s, e) => { Main.Content = new Inventory(); };
                btnFriends.MouseDown += (s, e) => { Main.Content = new Friends(); };
                btnInvCompare.MouseDown += (s, e) => { Main.Content = new InvCompare(); };
                btnMarketCompare.MouseDown += (s, e) => { Main.Content = new MarketCompare(); };
                btnStoredFriends.MouseDown += (s, e) => { Main.Content = new StoredFriends(); };
                btnSettings.MouseDown += (s, e) => { Main.Content = new Settings(); };
            }
            else
            {
                // All six pages are built up front, so their constructors run now; Market's
                // constructor, for example, already reads the skins file that CheckFiles created.
                market = new Market();
                inventory = new Inventory();
                friends = new Friends();
                invCompare = new InvCompare();
                marketCompare = new MarketCompare();
                storedFriends = new StoredFriends();

                btnMarket.MouseDown += (s, e) => { Main.Content = market; };
                btnInv.MouseDown += (s, e) => { Main.Content = inventory; };
                btnFriends.MouseDown += (s, e) => { Main.Content = friends; };
                btnInvCompare.MouseDown += (s, e) => { Main.Content = invCompare; };
                btnMarketCompare.MouseDown += (s, e) => { Main.Content = marketCompare; };
                btnStoredFriends.MouseDown += (s, e) => { Main.Content = storedFriends; };
                btnSettings.MouseDown += (s, e) => { Main.Content = new Settings(); };
            }

            TitleBar.MouseDown += (sender, e) =>
            {
                // DragMove needs the left button to be held, so other buttons are ignored.
                if (e.ChangedButton == MouseButton.Left)
                    DragMove();
            };
        }

        /// <summary>
        /// A plain hover button: entering shows the highlight colour, pressing shows the click
        /// colour, releasing returns to the highlight colour while the pointer is still over it
        /// (otherwise the normal colour), and leaving restores the normal colour.
        /// </summary>
        private void SetupButton(Grid _btn, string _clickColor, string _normalColor, string _highlightColor)
        {
            _btn.MouseDown += (s, e) => _btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(_clickColor);
            _btn.MouseUp += (s, e) => _btn.Background = _btn.IsMouseOver ? (SolidColorBrush)new BrushConverter().ConvertFrom(_highlightColor) : (SolidColorBrush)new BrushConverter().ConvertFrom(_normalColor);
            _btn.MouseEnter += (s, e) => _btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(_highlightColor);
            _btn.MouseLeave += (s, e) => _btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(_normalColor);
        }

        /// <summary>
        /// The click colour doubles as the selected colour: while the grid's entry is flagged
        /// selected, entering, leaving and releasing keep that colour instead of switching to the
        /// highlight or normal colour.
        /// </summary>
        private void SetupLockButton(Grid _btn, string _clickColor, string _normalColor, string _highlightColor)
        {
            Btn btn = new Btn
            {
                btn = _btn
            };
            btns.Add(btn);

            // Pressing runs Selected, which clears any other selection before this grid is
            // painted.
            _btn.MouseDown += (s, e) => _btn.Background = Selected();
            _btn.MouseUp += (s, e) => _btn.Background = FindBtn(_btn).Item2 ? (SolidColorBrush)new BrushConverter().ConvertFrom(_clickColor) : (SolidColorBrush)new BrushConverter().ConvertFrom(_highlightColor);
            _btn.MouseEnter += (s, e) => _btn.Background = FindBtn(_btn).Item2 ? (SolidColorBrush)new BrushConverter().ConvertFrom(_clickColor) : (SolidColorBrush)new BrushConverter().ConvertFrom(_highlightColor);
            _btn.MouseLeave += (s, e) => _btn.Background = FindBtn(_btn).Item2 ? (SolidColorBrush)new BrushConverter().ConvertFrom(_clickColor) : (SolidColorBrush)new BrushConverter().ConvertFrom(_normalColor);

            // Uses the btn entry and _normalColor captured from this call; SetupUI passes the same
            // normal colour to every lock button. Example: with Market selected, pressing Inv
            // clears Market's flag and paints it #1B2838, then flags Inv and paints it #121b26.
            SolidColorBrush Selected()
            {
                foreach (Btn selectedBtn in btns.Where(__btn => __btn.isSelected))
                {
                    selectedBtn.isSelected = false;
                    selectedBtn.btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(_normalColor);
                }

                btn.isSelected = true;
                return (SolidColorBrush)new BrushConverter().ConvertFrom(_clickColor);
            }
        }

        /// <summary>
        /// Returns the first entry whose grid matches, together with its selected flag, or null if
        /// the grid was never registered. The lambdas in SetupLockButton only pass the grid
        /// registered in the same call.
        /// </summary>
        private Tuple<Btn,bool> FindBtn(Grid _btn)
        {
            foreach (Btn btn in btns.Where(__btn => __btn.btn == _btn))
            {
                return new Tuple<Btn,bool>(btn,btn.isSelected);
            }
            return null;
        }
        
        /// <summary>
        /// Expects at least two lines, a currency integer followed by a boolean; int.Parse and
        /// bool.Parse throw on malformed text.
        /// </summary>
        private void LoadSettings()
        {
            var lines = File.ReadAllLines(settingsFilePath, Encoding.UTF8);

            Settings.currency = int.Parse(lines[0]);
            Settings.pagePersistence = bool.Parse(lines[1]);
        }

        /// <summary>
        /// Checks run in order and the first matching substring wins; any unmatched text gets the
        /// near-white fallback.
        /// </summary>
        public static Color GetSkinRarityColour(string _rarity)
        {
            if (_rarity.Contains("Consumer Grade"))
                return Color.FromRgb(176, 195, 217);
            if (_rarity.Contains("Industrial Grade"))
                return Color.FromRgb(94, 152, 217);
            if (_rarity.Contains("Mil-Spec"))
                return Color.FromRgb(75, 105, 255);
            if (_rarity.Contains("Restricted"))
                return Color.FromRgb(136, 71, 255);
            if (_rarity.Contains("Classified"))
                return Color.FromRgb(211, 44, 230);
            if (_rarity.Contains("Covert"))
                return Color.FromRgb(235, 75, 75);
            return Color.FromRgb(235, 235, 235);
        }

        /// <summary>
        /// The source is set between BeginInit and EndInit; the Uri constructor throws on a
        /// relative or malformed string.
        /// </summary>
        public static BitmapImage ImageFromUrl(string _url)
        {
            BitmapImage img = new BitmapImage();
            img.BeginInit();
            img.UriSource = new Uri(_url);
            img.EndInit();
            return img;
        }

        /// <summary>
        /// Maps the currency code stored in settings to a prefix symbol; any unknown code yields an
        /// empty prefix, so the price shows as a bare number.
        /// </summary>
        public static string SymbolFromNum(int _num)
        {
            switch(_num)
            {
                case 1:
                    {
                        return "$";
                    }
                case 2:
                    {
                        return "£";
                    }
                case 3:
                    {
                        return "€";
                    }
                default:
                    {
                        return "";
                    }
            }
        }
    }
    /// <summary>
    /// Pairs a sidebar grid with its selected flag; this flag is the only record of which
    /// navigation button is highlighted.
    /// </summary>
    public class Btn
    {
        public Grid btn;
        public bool isSelected = false;
    }
}
