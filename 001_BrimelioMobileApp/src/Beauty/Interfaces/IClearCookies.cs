/*
 * A one-method contract whose Clear call removes stored cookies.
 */
namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IClearCookies
    {
        void Clear();
    }
}
