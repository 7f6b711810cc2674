/*
 * Turns three bound values (the full package list, the search text and the selected grouping) into
 * the package list to display. The grouping filter is applied first, then the search filter.
 * Packages that are already selected pass both filters, so they stay visible while the user
 * narrows the list.
 */
using Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.Views.Converters
{
    internal class SoftwarePackagesConverter : IMultiValueConverter
    {
        /// <summary>
        /// The binding must supply exactly this many values in the order packages, search text,
        /// grouping; any other count throws.
        /// </summary>
        private const int AllowedParameterCount = 3;

        /// <summary>
        ///     Converts a value
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType">no use</param>
        /// <param name="parameter"></param>
        /// <param name="culture">no use</param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (AllowedParameterCount != values.Length)
                throw new ArgumentException($"parameter '{nameof(values)}' needs exactly {AllowedParameterCount} values");

            // If the package list is not yet a sequence of package view models, for example while
            // the binding is still unset, an empty list is shown instead of failing.
            if (!(values[0] is IEnumerable<SoftwarePackageViewModel> softwarePackages))
                return Enumerable.Empty<SoftwarePackageViewModel>();

            var searchText = values[1]?.ToString();
            // Any value that is not a grouping, including null, turns off grouping filtering.
            if (!(values[2] is GroupingViewModel selectedGrouping))
                selectedGrouping = null;

            return FilterCatalogItems(softwarePackages, searchText, selectedGrouping);
        }

        /// <summary>
        /// filters a catalog item from the search text
        /// </summary>
        /// <param name="softwarePackages"></param>
        /// <param name="searchText"></param>
        /// <param name="selectedGrouping"></param>
        /// <returns></returns>
        private static IEnumerable<SoftwarePackageViewModel> FilterCatalogItems(IEnumerable<SoftwarePackageViewModel> softwarePackages, string searchText, GroupingViewModel selectedGrouping)
        {
            var catalogItemList = softwarePackages;

            // Where is lazy, so both filters run only when the bound control enumerates the
            // result. The grouping is therefore queried at display time.
            if (selectedGrouping != null)
                catalogItemList = catalogItemList.Where(item =>
                    item.IsSelected || selectedGrouping.Contains(item.CatalogItem));

            // A null or empty search text skips the text filter, and the list after the grouping
            // step is returned as it is.
            if (!string.IsNullOrEmpty(searchText))
                return catalogItemList.Where(catalogItemViewModel =>
                    catalogItemViewModel.IsSelected || ContainsSearchText(catalogItemViewModel, searchText));

            return catalogItemList;
        }

        /// <summary>
        /// Check if a catalog item contains the search text
        /// </summary>
        /// <param name="softwarePackageViewModel"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        private static bool ContainsSearchText(SoftwarePackageViewModel softwarePackageViewModel, string searchText)
        {
            // Both sides are lowered with the invariant culture, so matching ignores case. For
            // example, "pack" matches an item whose Text is "Basic Package", and a match on Mlfb
            // alone is also enough.
            var lowerSearchText = searchText.ToLowerInvariant();
            var memberNameLowerCase = softwarePackageViewModel.CatalogItem.Text.ToLowerInvariant();
            var mlfbLowerCase = softwarePackageViewModel.CatalogItem.Mlfb.ToLowerInvariant();
            return memberNameLowerCase.Contains(lowerSearchText) || mlfbLowerCase.Contains(lowerSearchText);
        }

        /// <summary>
        /// The conversion runs one way only, from the view models to the display.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
