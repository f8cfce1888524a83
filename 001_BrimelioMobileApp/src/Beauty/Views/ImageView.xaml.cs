/*
 * Shows a single picture, given either as an image source or as raw bytes, and closes when it is
 * tapped once. Both constructors attach the same tap handler. The handler pops the top modal page
 * from the app's main page and then disposes this page. For byte input, disposing releases the one
 * stream the page keeps.
 */
using System;
using System.IO;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageView : ContentPage, IDisposable
    {
        private Stream imageStream;
        public ImageView(ImageSource imageSource)
        {
            InitializeComponent();

            img.Source = imageSource;
            img.GestureRecognizers.Add(new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command(() =>
                {
                    OnClick();
                })
            });
        }

        public ImageView(byte[] image)
        {
            InitializeComponent();

            // imageStream is not what img displays. It is only held so Dispose can release it.
            imageStream = new MemoryStream(image);
            // Each load gets a stream of its own over the picture's bytes.
            img.Source = ImageSource.FromStream(() => new MemoryStream(image));
            img.GestureRecognizers.Add(new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command(() =>
                {
                    OnClick();
                })
            });
        }

        private void OnClick()
        {
            // The pop is not awaited, so Dispose runs as soon as the pop has started.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync();
            this.Dispose();
        }

        public void Dispose()
        {
            // The null check is needed because the ImageSource constructor never sets imageStream.
            imageStream?.Dispose();
        }
    }
}
