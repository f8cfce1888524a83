/*
 * Declares ways to show a message: fire-and-forget, awaitable, with a title and cancel button, or
 * with accept and cancel returning a bool.
 */
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IMessageBox
    {
        void ShowAsync(string message);

        Task ShowAsyncTask(string message);

        Task ShowAsync(string message, string title, string cancel);

        Task<bool> ShowAsync(string message, string title, string accept, string cancel);
    }
}
