// Stand-in for Rg.Plugins.Popup (not served by NuGet): the INavigation extensions type, whose namespace the app names.
namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>The app only names the namespace (a using); it calls no extension.</summary>
    public static class NavigationExtensions
    {
    }
}
