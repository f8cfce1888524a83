/*
 * Inverts a boolean for bindings; ConvertBack passes its input through unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Converters
{
	public class NonBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only a boolean false yields true; true, null and non-boolean values all yield false.
			if (value as bool? == false)
				return true;
			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}
}
