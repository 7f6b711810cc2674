/*
 * Supplies a multi-binding with the catalog items to show. It expects the item collection, the
 * search text and a suited-CPUs flag, in that order. Selected items pass every filter. Other items
 * must have a non-null ColorStatus, must not be "Red" when the flag is set, and must match the
 * search text. The result is a lazy sequence, evaluated when the binding target enumerates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Converters;

/// <summary>
///     This converter filters the catalog items by both the search criteria and the IsSelected property of
///     CatalogItemViewModel.
/// </summary>
internal class CatalogItemsConverter : IMultiValueConverter
{
    private const int AllowedParameterCount = 3;

    /// <summary>
    /// A case-insensitive substring match against either Text or Mlfb. For example, "abc" matches a
    /// Text of "xABCx".
    /// </summary>
    private static bool ContainsSearchText(CatalogItemViewModel catalogItemViewModel, string searchText)
    {
        string lowerCaseSearchText = searchText.ToLowerInvariant();
        string lowerCaseText = catalogItemViewModel.CatalogItem.Text.ToLowerInvariant();
        string lowerCaseMlfb = catalogItemViewModel.CatalogItem.Mlfb.ToLowerInvariant();
        return lowerCaseText.Contains(lowerCaseSearchText) || lowerCaseMlfb.Contains(lowerCaseSearchText);
    }

    private static IEnumerable<CatalogItemViewModel> FilterCatalogItems(IEnumerable<CatalogItemViewModel> catalogItems,
        string searchText, bool showSuitedCpus)
    {
        // Example: an unselected item with ColorStatus "Red" survives this first step but is
        // dropped below when showSuitedCpus is true.
        IEnumerable<CatalogItemViewModel> catalogItemViewModels =
            catalogItems.Where(item => item.IsSelected || item.CatalogItem.Item.ColorStatus is not null);
        if (showSuitedCpus)
        {
            catalogItemViewModels =
                catalogItemViewModels.Where(
                    item => item.IsSelected || item.CatalogItem.Item.ColorStatus != "Red");
        }

        // A null or empty search text applies no text filter.
        return !string.IsNullOrEmpty(searchText)
            ? catalogItemViewModels.Where(catalogItemViewModel =>
                catalogItemViewModel.IsSelected || ContainsSearchText(catalogItemViewModel, searchText))
            : catalogItemViewModels;
    }

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (AllowedParameterCount != values.Length)
        {
            throw new ArgumentException($"parameter '{nameof(values)}' needs exactly {AllowedParameterCount} values");
        }

        // If the first binding value is not a collection of CatalogItemViewModel, the result is an
        // empty sequence rather than an exception.
        if (values[0] is not IEnumerable<CatalogItemViewModel> catalogItems)
        {
            return Enumerable.Empty<CatalogItemViewModel>();
        }

        string searchText = values[1]?.ToString();
        // The flag is parsed from its string form, so a bool or the text "True"/"False" is
        // accepted.
        bool showSuitedCpus = System.Convert.ToBoolean(values[2].ToString());
        return FilterCatalogItems(catalogItems, searchText, showSuitedCpus);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
