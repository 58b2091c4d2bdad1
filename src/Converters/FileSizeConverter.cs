/*
 * Turns a bound byte count into readable size text via ToFileSize, with empty text for null.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Dravaro.VideoMaster.Converters
{
	public class FileSizeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null)
			{
				// Unboxing needs a boxed long; a boxed int throws InvalidCastException.
				long length = (long)value;

				return length.ToFileSize();
			}
			
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}

}
