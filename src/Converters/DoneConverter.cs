/*
 * Shows a bound number as percent text and parses such text back to an integer.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Dravaro.VideoMaster.Converters
{
	public class DoneConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.Format("{0}%", value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// "42%" parses back to 42; non-numeric text throws.
			return Int32.Parse(value.ToString().Replace("%", string.Empty));
		}
	}
}
