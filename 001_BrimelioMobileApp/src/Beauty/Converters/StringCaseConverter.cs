/*
 * Changes a string binding value to upper or lower case, depending on the converter parameter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Converters
{
	public class StringCaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return value;

			// The parameter is compared case-insensitively, so "u" upper-cases and "l"
			// lower-cases. Any other text returns the string as is, and a non-string value throws
			// on the cast.
			switch ((System.Convert.ToString(parameter) ?? "U").ToUpper())
			{
				case "U":
					return ((string)value).ToUpper();
				case "L":
					return ((string)value).ToLower();
			}

			return (string)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}
}
