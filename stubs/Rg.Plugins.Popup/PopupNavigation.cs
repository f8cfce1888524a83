// Stand-in for Rg.Plugins.Popup (not served by NuGet): a real popup stack, only the members this app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        event EventHandler<PopupPage> Pushed;
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        sealed class PopupStackNavigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack.ToArray();
            public event EventHandler<PopupPage> Pushed;

            /// <summary>
            /// The animate argument is ignored and nothing is drawn here. The real service plays
            /// the page's Animation and adds the page to the platform's view.
            /// </summary>
            public async Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null) throw new ArgumentNullException(nameof(page));
                if (stack.Contains(page)) throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                try { if (page.Parent == null && Application.Current != null) page.Parent = Application.Current; } catch { }
                stack.Add(page);
                page.SendAppearing();
                Pushed?.Invoke(this, page);
            }

            public async Task PopAsync(bool animate = true)
            {
                if (stack.Count == 0) throw new InvalidOperationException("PopupStack is empty");
                await RemovePageAsync(stack[stack.Count - 1], animate);
            }

            public async Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                if (page == null) throw new ArgumentNullException(nameof(page));
                if (!stack.Remove(page)) throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
                page.SendDisappearing();
                try { if (page.Parent == Application.Current) page.Parent = null; } catch { }
            }
        }
    }
}
