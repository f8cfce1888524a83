// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): the alerts and action sheets pages
// ask for through MessagingCenter, shown as the phone's dialogs; the tapped button answers the page.
using System;
using System.Linq;
using Phone;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal static class PopupManager
    {
        static object s_subscriber;

        /// <summary>Listens for the pages' dialog requests on behalf of the context (the activity); one at a time.</summary>
        internal static void Subscribe(object context)
        {
            if (ReferenceEquals(s_subscriber, context))
                return;
            if (s_subscriber != null)
                Unsubscribe(s_subscriber);
            s_subscriber = context;
            MessagingCenter.Subscribe<Page, AlertArguments>(context, Page.AlertSignalName, OnAlertRequested);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(context, Page.ActionSheetSignalName, OnActionSheetRequested);
        }

        internal static void Unsubscribe(object context)
        {
            if (!ReferenceEquals(s_subscriber, context))
                return;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(context, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(context, Page.ActionSheetSignalName);
            s_subscriber = null;
        }

        // As Android's AlertDialog: the positive button (accept) and the negative one (cancel).
        static void OnAlertRequested(Page sender, AlertArguments arguments)
        {
            Show(arguments.Title, arguments.Message, new[] { arguments.Accept, arguments.Cancel },
                tapped => arguments.SetResult(arguments.Accept != null && tapped == arguments.Accept));
        }

        // As Forms' Android action sheet: the items, then the cancel (positive) and destruction (negative) buttons.
        static void OnActionSheetRequested(Page sender, ActionSheetArguments arguments)
        {
            var buttons = (arguments.Buttons ?? Enumerable.Empty<string>()).ToList();
            buttons.Add(arguments.Cancel);
            buttons.Add(arguments.Destruction);
            Show(arguments.Title, null, buttons.ToArray(), tapped => arguments.SetResult(tapped));
        }

        static void Show(string title, string message, string[] buttons, Action<string> answer)
        {
            var main = PhoneDevice.MainThread;
            PhoneDevice.ShowDialog(title, message, buttons).ContinueWith(t =>
            {
                if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                    main.Post(() => answer(t.Result));
            }, System.Threading.Tasks.TaskScheduler.Default);
        }
    }
}
