/*
 * A WebView subclass carrying two extra values. The first is a JavaScript-evaluation function,
 * exposed as a OneWayToSource bindable property. The second is a PostBody string, stored as given.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class WebViewCustom : WebView
    {
        public static BindableProperty EvaluateJavascriptProperty = BindableProperty.Create(
            nameof(EvaluateJavascript), typeof(Func<string, Task<string>>), typeof(WebViewCustom), default(Func<string, Task<string>>), BindingMode.OneWayToSource);
        public Func<string, Task<string>> EvaluateJavascript
        {
            get => (Func<string, Task<string>>)GetValue(EvaluateJavascriptProperty);
            set
            {
                SetValue(EvaluateJavascriptProperty, value);
            }
        }

        /// <summary>
        /// This is a plain field, not bindable, and raises no change notification.
        /// </summary>
        private string postBody;
        public string PostBody
        {
            get
            {
                return postBody;
            }
            set
            {
                this.postBody = value;
            }
        }
    }
}
