/*
 * Shows alerts and action sheets on the application's current main page, through the shared
 * Instance or new objects. The void ShowAsync queues its alert on the main thread and returns at
 * once, so callers can neither await it nor see its result. The Task overloads call the dialog
 * directly, without switching threads.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class MessageBox : IMessageBox
    {
        public static MessageBox Instance { get; } = new MessageBox();

        public MessageBox()
        {
        }

        public void ShowAsync(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", message,  "Accepta"));
        }
        public async Task ShowAsyncTask(string message)
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", message, "Accepta");

        }
        public async Task ShowAsync(string message, string title, string cancel)
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, cancel);

        }
        public async Task<bool> ShowAsync(string message, string title, string accept, string cancel)
        {
            return await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);

        }
        public async Task<string> ShowActionAsync(string title, string cancel, params string[] buttons)
        {
            // The null destruction argument means the sheet has no destructive button; the
            // returned string is the tapped button's text.
            return await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(title, cancel, null, buttons);

        }
    }
}
