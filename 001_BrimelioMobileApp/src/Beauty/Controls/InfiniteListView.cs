/*
 * List view that runs LoadMoreCommand when its last item comes into view. The constructor
 * subscribes to ItemAppearing. The handler compares the appearing item with the final element of
 * ItemsSource, which must implement IList for anything to happen.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class InfiniteListView : ListView
    {
        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableProperty.Create("LoadMoreCommand", typeof(ICommand), typeof(InfiniteListView), null, BindingMode.OneWay);

        public ICommand LoadMoreCommand
        {
            get { return (ICommand)GetValue(LoadMoreCommandProperty); }
            set { SetValue(LoadMoreCommandProperty, value); }
        }

        public InfiniteListView()
        {
            this.ItemAppearing += InfiniteListView_ItemAppearing;
        }

        void InfiniteListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = this.ItemsSource as IList;
            // Because both sides are object, this is a reference comparison. With 20 items, it
            // matches only when index 19 appears.
            if (items != null && e.Item == items[items.Count - 1])
            {
                // CanExecute gates the load, and the command always receives a null parameter.
                if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
                {
                    LoadMoreCommand.Execute(null);
                }
            }
        }
    }
}
