using System.Windows.Controls;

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
    }
}
