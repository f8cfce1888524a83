using System;
using System.Globalization;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Converters
{

	public class CamelCaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only single-character strings are changed; null, empty and longer strings pass
			// through as given. A non-string value throws on the cast.
			if (value == null || ((string) value).Length != 1)
				return value;

			// Upper-cases with the current culture, not the binding culture argument.
			return ((string) value).ToUpper();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}
}
