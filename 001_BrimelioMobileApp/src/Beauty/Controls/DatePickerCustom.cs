/*
 * Adds a bindable text color to the Xamarin.Forms date picker, which defaults to black.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class DatePickerCustom : DatePicker
    {
        /// <summary>
        /// This registration lets TextColor be set through XAML, styles or data binding.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(propertyName: nameof(TextColor),
            returnType: typeof(Color), declaringType: typeof(DatePickerCustom), defaultValue: Color.Black);

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
    }
}
