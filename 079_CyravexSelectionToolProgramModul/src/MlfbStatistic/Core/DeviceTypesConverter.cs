/*
 * A one-way WPF value converter that joins a list of device type names with ", ". For example,
 * ["A", "B"] gives "A, B". A null, empty or non-IList<string> value gives null, and ConvertBack
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Program.Modules.MlfbStatistic.Core
{
	public class DeviceTypesConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only an IList<string> is accepted, so an IEnumerable<string> that is not a list also
			// converts to null.
			var deviceTypes = value as IList<string>;
			if (deviceTypes is null || !deviceTypes.Any())
				return null;
			var bldr = new StringBuilder();
			for (int i = 0; i < deviceTypes.Count; i++)
			{
				//Work with the last entry
				if (i + 1 == deviceTypes.Count)
				{
					bldr.Append(deviceTypes[i]);
					continue;
				}
				bldr.Append(deviceTypes[i]+", ");
			}
			return bldr.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
