// Stand-in for Rg.Plugins.Popup (Android part) on the phone: Popup.Init hooks the back button so an open popup gets
// it first (and is closed unless it handles it), and popups are platform-enabled and laid out on the 360x640 dp
// screen when pushed; PopupPageRenderer is the popup pages' renderer.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Content;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PopupPage), typeof(Rg.Plugins.Popup.Droid.Renderers.PopupPageRenderer))]

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        static bool s_initialized;
        static readonly ConditionalWeakTable<PopupPage, object> s_watched = new ConditionalWeakTable<PopupPage, object>();

        public static void Init(Context context)
        {
            if (s_initialized)
                return;
            s_initialized = true;
            FormsAppCompatActivity.BackPressed += (sender, e) => SendBackPressed();
            PopupNavigation.Instance.Pushed += (sender, page) => Present(page);
        }

        /// <summary>The back button with a popup open: the newest popup gets it and is removed unless it handled it;
        /// true (handled) whenever a popup was open, false without popups.</summary>
        static bool SendBackPressed()
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup == null)
                return false;
            if (!SendBackButtonPressed(popup))
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (PopupNavigation.Instance.PopupStack.Contains(popup))
                        await PopupNavigation.Instance.RemovePageAsync(popup);
                });
            return true;
        }

        // Rg.Plugins.Popup's PopupPage answers the back button with false (not Page's modal pop); a popup type
        // that overrides nothing below Page gets that answer without asking Page.
        static bool SendBackButtonPressed(PopupPage popup)
        {
            var method = popup.GetType().GetMethod("OnBackButtonPressed", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null || method.DeclaringType == typeof(Page))
                return false;
            return popup.SendBackButtonPressed();
        }

        // What the popup's renderer does when it is added over the activity: the page gets a renderer (platform
        // enabled, so its alerts show) and the screen's size.
        static void Present(PopupPage page)
        {
            Enable(page);
            if (!s_watched.TryGetValue(page, out _))
            {
                s_watched.Add(page, null);
                page.DescendantAdded += (sender, e) => Enable(e.Element);
            }
            try
            {
                var screen = new Rectangle(0, 0, 360, 640);
                if (page.Bounds != screen)
                    page.Layout(screen);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("[popup] layout failed: " + exception);
            }
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Enable(child);
        }
    }
}

namespace Rg.Plugins.Popup.Droid.Renderers
{
    public class PopupPageRenderer : PageRenderer
    {
        public PopupPageRenderer(Context context) : base(context)
        {
        }
    }
}
