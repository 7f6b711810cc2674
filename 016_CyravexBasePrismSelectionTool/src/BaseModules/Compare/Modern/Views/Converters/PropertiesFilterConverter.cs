/*
 * A WPF multi-value converter that turns a bound tree of PropertyViewModel rows into the list the
 * compare view displays. Convert reads its inputs by position: index 0 holds the rows, 1 the
 * compared items, 2 the content filter, 3 the compare state, 4 the search text and 6 a loading
 * flag. The rows pass through five filters in a fixed order: content (Top20 or All), differences
 * between items, pruning of empty headers, search with flattening, and duplicate removal. Each
 * pass except the last builds its result from Copy() of the rows and attaches the filtered
 * children to those copies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Converters
{
	internal class PropertiesFilterConverter : IMultiValueConverter
	{
		/// <summary>
		/// Header rows are kept and their children are filtered recursively. For each other row it
		/// fetches one value per compared item. When only differences are shown and every value
		/// equals the first, the row survives only if some child survives. A childless row survives
		/// only when a single item is compared. Example: values 5, 5, 5 drop the row, but values 5,
		/// 5, 6 keep it.
		/// </summary>
		private static IEnumerable<PropertyViewModel> CheckCompareItems(
		IEnumerable<PropertyViewModel> compareProperties,
		ICollection<CompareItemViewModel> compareItems,
		bool showDifferences)
		{
			var finalProperties = new List<PropertyViewModel>();
			foreach (var property in compareProperties)
			{
				var propertyCopy = property.Copy();
				if (property.IsHeaderType)
				{
					propertyCopy.Properties.AddRange(CheckCompareItems(property.Properties, compareItems, showDifferences));
					finalProperties.Add(propertyCopy);
				}
				else
				{
					var compareItemsProperty = compareItems.Select(compareItem => GetProperty(compareItem, property.Key, property.NumericRangeItemKeys)).ToList();

					if (showDifferences && compareItemsProperty.All(item => item.Equals(compareItemsProperty[0])))
					{
						if (property.Properties.Any())
						{
							var headerProperty = CheckCompareItems(property.Properties, compareItems, true).ToList();
							if (!headerProperty.Any())
							{
								continue;
							}

							propertyCopy.Properties.AddRange(headerProperty);
						}
						else
						{
							if (compareItems.Count != 1)
							{
								continue;
							}

							var headerProperty = CheckCompareItems(property.Properties, compareItems, false).ToList();
							if (headerProperty.Any())
							{
								propertyCopy.Properties.AddRange(headerProperty);
							}
						}
					}

					// A row for which no compared item has a value is dropped, unless it still has
					// surviving children.
					var allItemsAreNull = compareItemsProperty.All(item => item == null || item.IsNull);
					if (property.Properties.Any())
					{
						var headerProperty = CheckCompareItems(property.Properties, compareItems, showDifferences).ToList();
						if (headerProperty.Any())
						{
							propertyCopy.Properties.AddRange(headerProperty);
						}
						else if (allItemsAreNull)
						{
							continue;
						}
					}
					else if (allItemsAreNull)
					{
						continue;
					}

					finalProperties.Add(propertyCopy);
				}
			}
			return finalProperties;
		}

		/// <summary>
		/// Null, or any value that is not a sequence of rows, becomes an empty sequence.
		/// </summary>
		private static IEnumerable<PropertyViewModel> ConvertTo(object? propertiesCollection) =>
		propertiesCollection as IEnumerable<PropertyViewModel> ?? Enumerable.Empty<PropertyViewModel>();

		/// <summary>
		/// All returns the rows unchanged, Top20 prunes them, and any other enum value throws.
		/// </summary>
		private IEnumerable<PropertyViewModel> FilterByContent(IEnumerable<PropertyViewModel> compareProperties, CompareConstants.Properties content)
		{
			switch (content)
			{
				case CompareConstants.Properties.Top20:
					return FilterTop20Properties(compareProperties);
				case CompareConstants.Properties.All:
					return compareProperties;
				default:
					throw new ArgumentOutOfRangeException(nameof(content), content, $"Unsupported value of {nameof(content)} (Value:'{content}')");
			}
		}

		private static IEnumerable<PropertyViewModel> FilterByDifferences(
		IEnumerable<PropertyViewModel> compareProperties,
		object? compareContext,
		bool showDifferences)
		{
			if (compareContext == null)
			{
				return compareProperties;
			}

			// A context that is not an ICollection of items is treated as empty, so the rows come
			// back unfiltered.
			var compareItems = compareContext as ICollection<CompareItemViewModel> ?? new List<CompareItemViewModel>();

			return compareItems.Any() ? CheckCompareItems(compareProperties, compareItems, showDifferences) : compareProperties;
		}

		/// <summary>
		/// Leaf rows are kept as they are. A row with children is kept only if at least one
		/// descendant survives. A header with no children is always removed.
		/// </summary>
		private static IEnumerable<PropertyViewModel> FilterByEmptyHeaderProperty(IEnumerable<PropertyViewModel> compareProperties)
		{
			var filteredProperties = new List<PropertyViewModel>();
			foreach (var property in compareProperties)
			{
				var propertyCopy = property.Copy();
				if (!property.IsHeaderType &&
				    !property.Properties.Any())
				{
					filteredProperties.Add(propertyCopy);
				}
				else if (property.Properties.Any())
				{
					var headerProperty = FilterByEmptyHeaderProperty(property.Properties).ToList();
					if (headerProperty.Any())
					{
						propertyCopy.Properties.AddRange(headerProperty);
						filteredProperties.Add(propertyCopy);
					}
				}
			}

			return filteredProperties;
		}

		private static IEnumerable<PropertyViewModel> FilterBySearchInput(IEnumerable<PropertyViewModel> compareProperties, string? searchText)
		{
			// The tree is flattened into one list, so later passes and the view see a flat list.
			// When no search text is given, header rows stay in that list.
			var allElements = compareProperties.DepthFlatten(prop => prop.Properties);
			return string.IsNullOrEmpty(searchText)
			       ? allElements
			       : allElements.Where(item => !item.IsHeaderType && item.Text.ToLower().Contains(searchText.ToLower()));
		}

		/// <summary>
		/// A row is kept if it is flagged Top20 itself or has a flagged descendant at any depth;
		/// its children are then filtered the same way.
		/// </summary>
		private static IEnumerable<PropertyViewModel> FilterTop20Properties(IEnumerable<PropertyViewModel> compareProperties)
		{
			var finalProperties = new List<PropertyViewModel>();
			foreach (var property in compareProperties)
			{
				var propertyCopy = property.Copy();

				var hasSubPropertiesTop20 = property.Properties.DepthFlatten(item => item.Properties).Any(item => item.IsTop20);
				if (property.IsTop20 || (property.Properties.Any() && hasSubPropertiesTop20))
				{
					finalProperties.Add(propertyCopy);
					var header = FilterTop20Properties(property.Properties);
					propertyCopy.Properties.AddRange(header);
				}
			}

			return finalProperties;
		}

		private static ValueWithUnit GetProperty(
		CompareItemViewModel compareItem,
		string propertyKey,
		[AllowNull] IEnumerable<string> numericRangeItems)
		{
			// Each numeric range key is looked up among the item's properties, and missing or
			// empty display values are dropped. Example: keys whose display values are "10" and
			// "20" yield the string "10 ... 20".
			var numericRangeItemsValues = numericRangeItems
				?.Select(numericRangeItem =>
					compareItem.Properties.FirstOrDefault(property => property.Key == numericRangeItem)?.DisplayValue)
				.Where(s => !string.IsNullOrEmpty(s))
				.ToList();

			if (numericRangeItemsValues != null && numericRangeItemsValues.Any())
			{
				return ValueWithUnit.Create(string.Join(" ... ", numericRangeItemsValues), Unit.String);
			}

			// With no usable range values, it falls back to the property's own key; a missing
			// property gives a null string value instead of null.
			var propertyItem = compareItem.Properties.FirstOrDefault(property => property.Key == propertyKey);
			return propertyItem != null ? propertyItem.Value : ValueWithUnit.CreateNull(Unit.String);
		}

		/// <summary>
		/// Distinct keeps the first row of each equal group. The rows are changed in place, each
		/// getting its children deduplicated the same way, and the lazy iterator runs only when
		/// enumerated.
		/// </summary>
		private static IEnumerable<PropertyViewModel> RemoveDuplicateRows(
		IEnumerable<PropertyViewModel> compareProperties)
		{
			foreach (var compareProperty in compareProperties.Distinct(new PropertyViewModelComparer()))
			{
				var cleanedSubProperties = RemoveDuplicateRows(compareProperty.Properties).ToList();
				compareProperty.Properties.Clear();
				compareProperty.Properties.AddRange(cleanedSubProperties);

				yield return compareProperty;
			}
		}

		public object? Convert(object?[] values, Type targetType, object? parameter, CultureInfo culture)
		{
			// Anything other than an explicit false at index 6 counts as still loading, and null
			// is returned.
			var isLoading = values[6] is not bool b1 || b1;
			if (isLoading)
			{
				return null;
			}

			var properties = ConvertTo(values.FirstOrDefault()).ToList();

			if (!properties.Any())
			{
				return properties;
			}

			// Missing or mistyped filter values fall back to Top20 content and to showing all
			// rows.
			var filters = values[2] is CompareConstants.Properties filtersPar
			              ? filtersPar
			              : CompareConstants.Properties.Top20;

			var compareState = values[3] is CompareState compareStatePar
			                   ? compareStatePar
			                   : CompareState.All;

			// Differences are checked after the content filter, and empty headers are pruned
			// afterwards because the difference pass can leave headers without children.
			// Duplicates are removed last, since flattening can place the same row next to its
			// copies.
			properties = FilterByContent(properties, filters).ToList();
			properties = FilterByDifferences(properties, values[1], compareState == CompareState.OnlyDifferences).ToList();
			properties = FilterByEmptyHeaderProperty(properties).ToList();
			properties = FilterBySearchInput(properties, values[4] as string).ToList();
			properties = RemoveDuplicateRows(properties).ToList();

			return properties;
		}

		/// <summary>
		/// The binding is one-way, so nothing is converted back.
		/// </summary>
		public object[]? ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture) =>
		null;

		/// <summary>
		/// Two rows are equal when they share a Key, when the first has children that match the
		/// other's children in order under this same comparer, or when both have the same numeric
		/// range keys in order.
		/// </summary>
		private sealed class PropertyViewModelComparer : IEqualityComparer<PropertyViewModel>
		{
			public bool Equals(PropertyViewModel? x, PropertyViewModel? y)
			{
				// A null y yields a null key, so this test fails rather than throwing.
				if (x != null && x.Key.Equals(y?.Key))
				{
					return true;
				}

				if (HasProperties(x) && HaveSameProperties(x, y))
				{
					return true;
				}

				return HasNumericRangeItems(x) && HaveSameNumericRangeItems(x, y);
			}

			private static bool HasProperties(PropertyViewModel? pvm) =>
			pvm?.Properties?.Any() == true;

			private bool HaveSameProperties(PropertyViewModel? pvm1, PropertyViewModel? pvm2) =>
			pvm1 != null && pvm2 != null &&
			                                                           pvm1.Properties.SequenceEqual(pvm2.Properties ?? Enumerable.Empty<PropertyViewModel>(), this);

			private static bool HasNumericRangeItems(PropertyViewModel? pvm) =>
			pvm?.NumericRangeItemKeys?.Any() == true;

			private static bool HaveSameNumericRangeItems(PropertyViewModel? pvm1, PropertyViewModel? pvm2) =>
			pvm1 != null && pvm2 != null &&
			                                                                  pvm1.NumericRangeItemKeys.SequenceEqual(pvm2.NumericRangeItemKeys ?? Enumerable.Empty<string>());

			/// <summary>
			/// Rows with children or range keys all hash to 0, so Distinct must decide those rows
			/// through Equals; other rows hash by Key.
			/// </summary>
			public int GetHashCode(PropertyViewModel obj)
			{
				var propertiesAny = obj.Properties?.Any() == true;
				var numericRangeItemAny = obj.NumericRangeItemKeys?.Any() == true;
				if (propertiesAny || numericRangeItemAny)
				{
					return 0;
				}

				return obj.Key.GetHashCode();
			}
		}
	}
}
