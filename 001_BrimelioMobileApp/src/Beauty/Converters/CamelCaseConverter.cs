using System;
using System.Globalization;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Converters
{

	public class CamelCaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The first character is upper-cased; null and empty strings pass through as given. A
			// non-string value throws on the cast.
			if (value == null || ((string) value).Length == 0)
				return value;

			// Upper-cases with the current culture, not the binding culture argument.
			return ((string) value).Substring(0, 1).ToUpper() + ((string) value).Substring(1);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}
}
