/*
 * Android renderer for DatePickerCustom, registered by the assembly attribute, that copies the
 * element's TextColor onto the native text view when an element is attached.
 */
using Android.Content;
using Brimelio.MobileApp.Beauty.Controls;
using Brimelio.MobileApp.Beauty.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DatePickerCustom), typeof(DatePickerCustomRenderer))]
namespace Brimelio.MobileApp.Beauty.Droid.Renderers
{
    /// <summary>
    /// Shows the date in the picker's TextColor.
    /// </summary>
    public class DatePickerCustomRenderer : DatePickerRenderer
    {
        public DatePickerCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            // Runs first because the base call creates Control, the native view colored below.
            base.OnElementChanged(e);

            // Control is null before creation, and the pattern skips plain DatePickers and a
            // detach, where NewElement is null.
            if (Control != null && e.NewElement is DatePickerCustom datePicker)
            {
                Control.SetTextColor(datePicker.TextColor.ToAndroid());
            }
        }
    }
}
