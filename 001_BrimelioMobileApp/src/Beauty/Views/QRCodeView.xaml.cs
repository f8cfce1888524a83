/*
 * Displays a QR code for the string given at construction; its IContentPage callbacks let the host
 * pop it from App.Navigation on return.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodeView : ContentView, IContentPage
    {
        public QRCodeView(string qrCodeValue)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates qrCodeImage.
            qrCodeImage.BarcodeValue = qrCodeValue;
        }

        public BaseViewModel BaseViewModel {
            // Each read builds a new BaseViewModel.
            get => new BaseViewModel();
        }

        public void OnViewReturn()
        {
            App.Navigation.PopAsync();
        }

        public void OnViewOk()
        {
            
        }
    }
}
