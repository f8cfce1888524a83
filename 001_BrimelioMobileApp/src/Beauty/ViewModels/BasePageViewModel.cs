/*
 * Adds a page-level IsLoading flag to BaseViewModel that raises a change notification only when
 * the value actually changes.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class BasePageViewModel : BaseViewModel
    {
        // starea de loading a page-ului
        private bool isLoading;
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                if (isLoading == value)
                {
                    return;
                }

                isLoading = value;

                NotifyPropertyChanged("IsLoading");
            }
        }
    }
}
