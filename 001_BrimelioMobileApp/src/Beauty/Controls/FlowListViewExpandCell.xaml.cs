/*
 * Code-behind for a XAML content view that holds an image.
 */
using Brimelio.MobileApp.Beauty.ViewModels.Items;
using Xamarin.Forms;
using Brimelio.MobileApp.Beauty.Helpers;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public partial class FlowListViewExpandCell : ContentView
    {
        /// <summary>
        /// Gives outside code direct access to the XAML image named img.
        /// </summary>
        public Image Picture => img;

        public FlowListViewExpandCell()
        {
            InitializeComponent();
        }
    }
}
