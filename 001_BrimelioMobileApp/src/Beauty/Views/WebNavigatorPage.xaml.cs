/*
 * Shows a web view (Browser) on a given URL, optionally with a post body, and intercepts its
 * navigations. Map links that carry a destination go to the native map app. Links that do not
 * start with http:, https: or www and are not about:blank are handed to
 * Static.OpenSharedApplication. Both kinds of link are cancelled in the web view. Returning from
 * the view navigates to the main content, and the loading label is toggled by the navigating and
 * navigated handlers.
 */
using System;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebNavigatorPage : ContentView, IContentPage
    {
        private BasePage parentUI;

        public Func<string, System.Threading.Tasks.Task<string>> EvaluateJavascript { get; set; }

        public BaseViewModel BaseViewModel
        {
            get
            {
                // The page has no view model. Its binding context is the page itself.
                return null;
            }
        }
        public WebNavigatorPage(BasePage parentUI, string url, string postBody = null)
        {
            this.parentUI = parentUI;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // The post body is assigned only when one is given, before the source is set.
            if (postBody != null)
            {
                Browser.PostBody = postBody;
            }
            Browser.Source = url;
            BindingContext = this;
            // Dispose removes this subscription.
            Browser.Navigating += Browser_Navigating;
        }

        private void Browser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Url))
            {
                return;
            }

            // Map links with a destination open in the native map app. The destination is everything
            // after "daddr=", including any later parameters, so "...?daddr=Cluj" passes "Cluj".
            if (e.Url.StartsWith("https://maps.google.com") && e.Url.Contains("daddr="))
            {
                var destination = e.Url.Substring(e.Url.IndexOf("daddr=") + 6);
                Static.AppShareManager.OpenMap(destination);
                e.Cancel = true;
            }
            else if (!e.Url.StartsWith("http:")
                && !e.Url.StartsWith("https:")
                && !e.Url.StartsWith("www")
                && e.Url != "about:blank")
            {
                Static.OpenSharedApplication(e.Url);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Detaches the Navigating handler. Any exception during detaching is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (Browser != null)
                {
                    Browser.Navigating -= Browser_Navigating;
                }
            }
            catch
            {

            }
        }

        public void OnViewReturn()
        {
            // Leaving the view navigates back to the main content and names this page's content
            // type.
            Static.NavigationService.NavigateToMain(BasePage.ContentType.WebNavigatorPage);
        }

        public void OnViewOk()
        {

        }

        private void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Shows the loading label while a page loads. webOnEndNavigating hides it again.
            LoadingLabel.IsVisible = true;
        }


        private void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            LoadingLabel.IsVisible = false;
        }

    }
}
