/*
 * Shows and saves the currency and page persistence settings, which are held in static fields that
 * other pages read, for example through SymbolFromNum(Settings.currency).
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static CSGOApp.MainWindow;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Page
    {
        public static int currency; // 1 = $, 2 = £, 3 = €
        public static bool pagePersistence = false;

        public Settings()
        {
            InitializeComponent();

            // The controls show the current static values each time the page is created.
            cmbCurrency.Text = SymbolFromNum(currency);
            cbPagePersistence.IsChecked = pagePersistence;
        }

        private void ApplySettings(object sender, MouseButtonEventArgs e)
        {
            // A symbol other than the three cases leaves currency unchanged.
            switch (cmbCurrency.Text)
            {
                case "$":
                    currency = 1;
                    break;
                case "£":
                    currency = 2;
                    break;
                case "€":
                    currency = 3;
                    break;
            }
            pagePersistence = (bool)cbPagePersistence.IsChecked;

            // Overwrites the file with two lines, the currency number and then True or False.
            File.WriteAllLines(settingsFilePath, new string[] { $"{currency}", $"{pagePersistence}" });
        }
    }
}
