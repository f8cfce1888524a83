/*
 * Shows the app's legal text in a modal page: the constructor loads an HTML document embedded in
 * the assembly into the web view, adding a paragraph on iOS, and the button closes the page.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class LegalBaseView : BaseView<ViewModels.LegalViewModel>
    {
        public LegalBaseView() : base()
        {

        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalView : LegalBaseView, Interfaces.IContentPage
    {
        public ViewModels.BaseViewModel BaseViewModel => this.ViewModel;

        public LegalView(BasePage parentUI)
        {
            InitializeComponent();
            SetText();
        }
        public void OnViewReturn()
        {
            App.Navigation.PopModalAsync();
        }
        public void OnViewOk()
        {
        }
        void SetText()
        {
            StringBuilder sb = new StringBuilder();
            var assembly = typeof(LegalView).GetTypeInfo().Assembly;
            // The name must match the resource's full manifest name; if it is not found, the
            // method returns and the web view stays empty.
            Stream aboutStream = assembly.GetManifestResourceStream("Brimelio.MobileApp.Beauty.juridic.html");
            if (aboutStream == null)
            {
                return;
            }
            using (var reader = new System.IO.StreamReader(aboutStream))
            {
                sb.Append(reader.ReadToEnd());
            }

            // On iOS only, a paragraph after three line breaks says Apple does not sponsor these
            // contests or promotions.
            if (Device.RuntimePlatform == Device.iOS)
            {
                sb.Append("<br/><br/><br/>Compania <strong>Apple</strong> nu este sponsor si nu este implicată în niciun fel în aceste concursuri sau promotii.");
            }

            HtmlWebViewSource browserSource = new HtmlWebViewSource
            {
                Html = sb.ToString(),
            };
            browser.Source = browserSource;
        }

        /// <summary>
        /// Closes the page by popping the modal stack through OnViewReturn.
        /// </summary>
        void BtnReadRule_Clicked(System.Object sender, System.EventArgs e)
        {
            OnViewReturn();
        }
    }
}
