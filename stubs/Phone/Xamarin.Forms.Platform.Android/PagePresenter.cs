// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): what the platform's renderers do for
// pages, headless: the modal stack behind Application's navigation, the pages the user sees (Appearing and
// Disappearing whenever they change), platform-enabled elements and the layout of the 360x640 dp screen.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class PagePresenter : INavigation
    {
        readonly Application _application;
        readonly List<Page> _modals = new List<Page>();
        readonly List<Page> _shown = new List<Page>();
        readonly List<Page> _watched = new List<Page>();
        readonly HashSet<Element> _enabledRoots = new HashSet<Element>();
        Page _root;
        bool _attached, _updating, _dirty;

        public PagePresenter(Application application)
        {
            _application = application;
            EnablePlatform(application);
        }

        public Page RootPage => _root;

        /// <summary>The page on top: the newest modal page, else the main page.</summary>
        public Page TopPage => _modals.Count > 0 ? _modals[_modals.Count - 1] : _root;

        /// <summary>Shows a new main page; as on Android the modal stack goes with the old one.</summary>
        public void SetPage(Page page)
        {
            _modals.Clear();
            _root = page;
            if (page != null)
                EnablePlatform(page);
            _application.NavigationProxy.Inner = this;
            Update();
        }

        /// <summary>The activity's views are on screen (first resume): pages appear from now on.</summary>
        public void Attach()
        {
            if (_attached)
                return;
            _attached = true;
            Update();
        }

        /// <summary>The back button: closes the flyout when it is open over the page, else asks the top page.</summary>
        public bool SendBackButtonPressed()
        {
            var top = TopPage;
            if (top == null)
                return false;
            foreach (var page in Chain(top))
            {
                if (page is FlyoutPage flyout && flyout.IsPresented && !((IFlyoutPageController)flyout).ShouldShowSplitMode)
                {
                    flyout.IsPresented = false;
                    return true;
                }
            }
            return top.SendBackButtonPressed();
        }

        #region INavigation (Application's modal navigation lands here)

        public IReadOnlyList<Page> ModalStack => _modals.ToList();

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        public Task PushModalAsync(Page modal, bool animated)
        {
            if (modal == null)
                throw new ArgumentNullException(nameof(modal));
            _modals.Add(modal);
            EnablePlatform(modal);
            Update();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            if (_modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because the modal stack is empty.");
            var modal = _modals[_modals.Count - 1];
            _modals.RemoveAt(_modals.Count - 1);
            Update();
            return Task.FromResult(modal);
        }

        public void InsertPageBefore(Page page, Page before) =>
            throw new InvalidOperationException("InsertPageBefore is not supported globally on Android, please use a NavigationPage.");

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated) =>
            throw new InvalidOperationException("PopAsync is not supported globally on Android, please use a NavigationPage.");

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated) =>
            throw new InvalidOperationException("PopToRootAsync is not supported globally on Android, please use a NavigationPage.");

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated) =>
            throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");

        public void RemovePage(Page page) =>
            throw new InvalidOperationException("RemovePage is not supported globally on Android, please use a NavigationPage.");

        #endregion

        /// <summary>The pages on screen under a root page, the root first: a FlyoutPage shows its flyout and detail
        /// (Android keeps both attached), a NavigationPage its top page, a TabbedPage/CarouselPage its current page.</summary>
        static List<Page> Chain(Page root)
        {
            var pages = new List<Page>();
            void Add(Page page)
            {
                if (page == null || pages.Contains(page))
                    return;
                pages.Add(page);
                switch (page)
                {
                    case FlyoutPage flyout:
                        Add(flyout.Flyout);
                        Add(flyout.Detail);
                        break;
                    case IPageContainer<Page> container:
                        Add(container.CurrentPage);
                        break;
                }
            }
            Add(root);
            return pages;
        }

        /// <summary>Brings the pages that got Appearing in line with the pages on screen: Disappearing to those that
        /// left (the deepest first), Appearing to those that came (the root first).</summary>
        void Update()
        {
            if (_updating)
            {
                _dirty = true;
                return;
            }
            _updating = true;
            try
            {
                do
                {
                    _dirty = false;
                    var top = TopPage;
                    var target = _attached && top != null ? Chain(top) : new List<Page>();
                    Watch(target);

                    for (int i = _shown.Count - 1; i >= 0 && !_dirty; i--)
                    {
                        var page = _shown[i];
                        if (target.Contains(page))
                            continue;
                        _shown.RemoveAt(i);
                        Send(page.SendDisappearing);
                    }
                    if (_dirty)
                        continue;

                    if (_attached && top != null)
                        LayoutScreen(top);

                    foreach (var page in target)
                    {
                        if (_dirty)
                            break;
                        if (_shown.Contains(page))
                            continue;
                        _shown.Add(page);
                        Send(page.SendAppearing);
                    }
                }
                while (_dirty);
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>An exception of the app's OnAppearing/OnDisappearing is unhandled on the main thread, as there.</summary>
        static void Send(Action send)
        {
            try
            {
                send();
            }
            catch (Exception exception)
            {
                var captured = ExceptionDispatchInfo.Capture(exception);
                PhoneDevice.MainThread.Post(captured.Throw);
            }
        }

        void Watch(List<Page> pages)
        {
            foreach (var page in _watched.Except(pages).ToList())
            {
                page.PropertyChanged -= OnContainerPropertyChanged;
                _watched.Remove(page);
            }
            foreach (var page in pages)
            {
                if (_watched.Contains(page) || !(page is FlyoutPage || page is IPageContainer<Page>))
                    continue;
                page.PropertyChanged += OnContainerPropertyChanged;
                _watched.Add(page);
            }
        }

        // NavigationPage push, pop, pop to root and removal all land on CurrentPage; FlyoutPage on Detail/Flyout.
        void OnContainerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentPage":
                case "Detail":
                case "Flyout":
                case "Master":
                    Update();
                    break;
            }
        }

        static void LayoutScreen(Page top)
        {
            try
            {
                var screen = new Rectangle(0, 0, PhoneDeviceInfo.WidthDp, PhoneDeviceInfo.HeightDp);
                // As the flyout renderer does: the detail fills the page, the drawer is at most 320 dp wide
                // and leaves 56 dp of the page uncovered.
                foreach (var flyout in Chain(top).OfType<FlyoutPage>())
                {
                    var controller = (IFlyoutPageController)flyout;
                    double width = flyout.Width > 0 ? flyout.Width : screen.Width, height = flyout.Height > 0 ? flyout.Height : screen.Height;
                    var detail = new Rectangle(0, 0, width, height);
                    var drawer = new Rectangle(0, 0, Math.Min(width - 56, 320), height);
                    if (controller.DetailBounds != detail || controller.FlyoutBounds != drawer)
                    {
                        controller.DetailBounds = detail;
                        controller.FlyoutBounds = drawer;
                        if (flyout.Width > 0)
                            flyout.ForceLayout();
                    }
                }
                if (top.Bounds != screen)
                    top.Layout(screen);
                else if (Chain(top).Any(p => p.Width <= 0 || p.Height <= 0))
                    top.ForceLayout();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("[forms] layout failed: " + exception);
            }
        }

        /// <summary>Elements with a renderer are platform-enabled (so their alerts show at once and they measure);
        /// here all elements under the application and the modal pages are, as they come.</summary>
        void EnablePlatform(Element root)
        {
            SetEnabled(root);
            if (_enabledRoots.Add(root))
                root.DescendantAdded += (sender, e) => SetEnabled(e.Element);
        }

        static void SetEnabled(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                SetEnabled(child);
        }
    }
}
