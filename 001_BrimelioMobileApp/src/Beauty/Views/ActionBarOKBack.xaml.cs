/*
 * Bar view with back and OK controls that forwards taps to caller-assigned OnReturn and OnOk
 * delegates; the constructor either hides OK or attaches a single-tap recognizer to it, and
 * ChangeStateOkButton toggles its enabled state and color.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionBarOKBack : ContentView {

        /// <summary>
        /// Both delegates are invoked null-conditionally, so an unassigned one makes its tap do
        /// nothing.
        /// </summary>
        public Action OnReturn { get; set; }
        public Action OnOk { get; set; }

        public ActionBarOKBack(bool okButtonVisible = true) {
            InitializeComponent();

            // A hidden OK button gets no tap recognizer.
            if (!okButtonVisible) {
                this.btnOk.IsVisible = false;
            } else {
                this.btnOk.GestureRecognizers.Add(new TapGestureRecognizer {
                    Command = new Command(() => {
                        OnOk?.Invoke();
                    }),
                    NumberOfTapsRequired = 1
                });
            }
        }

        public void btnBack_Clicked(object sender, EventArgs e) {
            OnReturn?.Invoke();
        }

        public void btnOk_Clicked(object sender, EventArgs e) {
            OnOk?.Invoke();
        }

        public void ChangeStateOkButton(Boolean state) {
            btnOk.IsEnabled = state;
            // Enabled takes "mainColor" from application resources, so that key must exist;
            // disabled falls back to light gray.
            btnOk.TextColor = (state) ? (Color)Application.Current.Resources["mainColor"] : Color.LightGray;
        }
    }
}
