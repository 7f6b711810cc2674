/*
 * Presents a bound IList through a WeakListCollectionView sorted ascending by the property named
 * in the converter parameter. A missing or empty parameter, or a value that is not a list, passes
 * through unchanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Windows.Data;

namespace Cyravex.Windows.Converters.String;

public class SortStringCollectionConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		// A null parameter and an empty one both become "", so both skip sorting.
		var sortDescription = parameter?.ToString() ?? string.Empty;
		if (string.IsNullOrEmpty(sortDescription)) {
			return value;
		}

		if (value is not IList cast) {
			return value;
		}

		var collectionView = new WeakListCollectionView(cast);
		collectionView.SortDescriptions.Add(new SortDescription(sortDescription, ListSortDirection.Ascending));

		return collectionView;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		// ConvertBack returns null instead of throwing.
		return null;
	}
}
