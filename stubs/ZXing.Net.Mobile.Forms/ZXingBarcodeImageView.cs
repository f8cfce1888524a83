// Stand-in for ZXing.Net.Mobile.Forms (not served by NuGet): a barcode image view that encodes with ZXing.Net into Matrix, only the members this app calls.
using System;
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeFormatProperty =
            BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView),
                BarcodeFormat.QR_CODE, propertyChanged: Regenerate);

        public static readonly BindableProperty BarcodeOptionsProperty =
            BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView),
                null, propertyChanged: Regenerate);

        public static readonly BindableProperty BarcodeValueProperty =
            BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView),
                string.Empty, propertyChanged: Regenerate);

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        /// <summary>The encoded barcode (true = dark module), or null when there is no value or encoding failed.</summary>
        public BitMatrix Matrix { get; private set; }

        /// <summary>
        /// The real view draws the barcode into the Image through its platform renderer. Here
        /// nothing is drawn, and the result is kept in Matrix, which the real view does not have.
        /// </summary>
        static void Regenerate(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ZXingBarcodeImageView)bindable;
            view.Matrix = null;
            if (string.IsNullOrEmpty(view.BarcodeValue))
                return;
            try
            {
                var writer = new BarcodeWriterGeneric { Format = view.BarcodeFormat, Options = view.BarcodeOptions ?? new EncodingOptions() };
                view.Matrix = writer.Encode(view.BarcodeValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ZXing] encoding failed: " + ex.Message);
            }
            view.OnPropertyChanged(nameof(Matrix));
        }
    }
}
