/*
 * Lists permission kinds with explicit values 1 to 4, so none equals the default zero;
 * NavigateToSinglePermissions accepts it as a nullable argument.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.Settings.Abstractions;
using Brimelio.MobileApp.Beauty.Services;
using Xamarin.Forms.Internals;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using Plugin.Settings;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public enum RequiredPermissionsType
    {
        Contact= 1,
        Location = 2,
        Notification = 3,
        Photos = 4
    }
}
