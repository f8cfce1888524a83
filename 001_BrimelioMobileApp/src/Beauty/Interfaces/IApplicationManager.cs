/*
 * Platform hooks to close the running application and open settings.
 */
namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IApplicationManager
    {
        /// <summary>
        /// Close application
        /// </summary>
        void CloseApp();

        void OpenSettings();



    }
}
