/*
 * Content view whose WebView shows one image filling an HTML page. The template's {0} gets the
 * file name, which is resolved against the base URL from AppShareManager.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginMessageView : ContentView
	{
		private const string html =
			@"<html>
                <body style='background: #FFFFFF;'>
                    <div style='overflow-y:hidden;overflow-x:hidden;'>
                        <img src='{0}' style='width:100%;height:100%;' />
                    </div>
                </body>
            </html>";

		public LoginMessageView()
		{
			InitializeComponent();

			webView.Source = new HtmlWebViewSource()
			{
				BaseUrl = Static.AppShareManager.BaseUrl(),
				Html = String.Format(html, "anim_login.gif")
			};
		}
	}
}
