// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): the legacy DatePickerRenderer, whose
// control is an edit text showing the DatePicker's date in its format and text color.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The native edit text of pickers and entries: its text, hint and text color.</summary>
    public class FormsEditText : global::Android.Views.View
    {
        /// <summary>Android's default text color of an edit text (primary text, light theme).</summary>
        public static readonly AColor DefaultTextColor = new AColor(unchecked((int)0xDE000000));

        public FormsEditText(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public AColor TextColor { get; private set; } = DefaultTextColor;

        public void SetTextColor(AColor color) => TextColor = color;

        /// <summary>Records "draw text" with the text and its color, e.g. "draw text 14.12.2024 #FF000000".</summary>
        public override void Draw(Canvas canvas) => canvas.Operations.Add($"draw text {Text} {TextColor}");
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, FormsEditText>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(CreateNativeControl());
            UpdateDate();
            UpdateTextColor();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == DatePicker.DateProperty.PropertyName || e.PropertyName == DatePicker.FormatProperty.PropertyName)
                UpdateDate();
            else if (e.PropertyName == DatePicker.TextColorProperty.PropertyName)
                UpdateTextColor();
        }

        void UpdateDate()
        {
            if (Control == null || Element == null)
                return;
            string format = Element.Format;
            Control.Text = Element.Date.ToString(string.IsNullOrEmpty(format) ? "d" : format);
        }

        void UpdateTextColor()
        {
            if (Control == null || Element == null)
                return;
            Control.SetTextColor(Element.TextColor.IsDefault ? FormsEditText.DefaultTextColor : Element.TextColor.ToAndroid());
        }
    }
}
