using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using static CSGOApp.APICalls;
using static CSGOApp.MainWindow;

namespace CSGOApp
{
    /// <summary>
    /// Interaction logic for InvItemControl.xaml
    /// </summary>
    public partial class InvItemControl : UserControl
    {
        /// <summary>
        /// The pages that build the tile flip this on click and colour imgBg from it.
        /// </summary>
        public bool selected = false;

        public InvItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the item's name, image and condition on a 200 by 200 tile whose background is its
        /// rarity colour.
        /// </summary>
        public void ShowItem(Item _item)
        {
            txtName.Text = _item.itemName;
            imgSkin.Source = _item.img;
            imgBg.Background = new SolidColorBrush(GetSkinRarityColour(_item.rarity));
            txtCondition.Text = _item.condition;
            Width = 200;
            Height = 200;
            Margin = new Thickness(10);
        }
    }
}
