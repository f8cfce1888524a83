/*
 * A page contract exposing its BaseViewModel plus OnViewReturn and OnViewOk callbacks.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IContentPage
    {
        void OnViewReturn();

        void OnViewOk();

        BaseViewModel BaseViewModel { get; }
    }
}
