/*
 * Builds a Thickness from 1, 2 or 4 bound numbers, following the Thickness shorthand: one value
 * for all sides, two for horizontal then vertical, and four for left, top, right, bottom.
 * ConvertBack always splits a Thickness into the four-value form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class MultiMarginConverter : IMultiValueConverter {
	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
		ArgumentNullException.ThrowIfNull(values);

		double left;
		double top;
		double right;
		double bottom;
		// For example, the values (5, 10) give Thickness(5, 10, 5, 10). Three or five values throw
		// ArgumentOutOfRangeException.
		switch (values.Length) {
			case 1:
				left = System.Convert.ToDouble(values[0]);
				right = left;
				top = left;
				bottom = top;
				break;

			case 2:
				left = System.Convert.ToDouble(values[0]);
				right = left;
				top = System.Convert.ToDouble(values[1]);
				bottom = top;
				break;

			case 4:
				left = System.Convert.ToDouble(values[0]);
				top = System.Convert.ToDouble(values[1]);
				right = System.Convert.ToDouble(values[2]);
				bottom = System.Convert.ToDouble(values[3]);
				break;

			default:
				throw new ArgumentOutOfRangeException(nameof(values), values.Length, $"The margin converter needs 1, 2 or 4 values. (values Length: {values.Length})");
		}

		var margin = new Thickness(left, top, right, bottom);
		return margin;
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
		List<object> targetValue = [];
		// A value that is not a Thickness yields an empty array instead of an exception.
		if (value is not Thickness thickness) {
			return targetValue.ToArray();
		}

		// Always left, top, right, bottom, matching the four-value case of Convert, whatever count
		// the forward binding used.
		targetValue.Add(thickness.Left);
		targetValue.Add(thickness.Top);
		targetValue.Add(thickness.Right);
		targetValue.Add(thickness.Bottom);

		return targetValue.ToArray();
	}
}
