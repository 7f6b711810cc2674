/*
 * Builds a label and status pair from the product-series part of a motor's or frequency
 * converter's product filter settings. Both internal overloads fetch the settings and pass them to
 * one private method. That method returns two empty strings whenever the settings, their selection
 * or range filter, or a product-series criterion with values is missing.
 */
namespace Desktop.DriveOverview.UI.Backend.AxisModelBuilder
{
    using System;
    using System.Linq;
    using Shared.Common.DomainModel.Commons.ProductFilter;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

    public static class ProductFilterProvider
    {
        internal static Tuple<string, string> GetProductFilterStatuses(IMotor motor)
        {
            var filter = motor.GetProductFilterSettings();
            return GetProductFilterStatuses(filter);
        }

        internal static Tuple<string, string> GetProductFilterStatuses(IFrequencyConverter converter)
        {
            var filter = converter.GetProductFilterSettings();
            return GetProductFilterStatuses(filter);
        }

        /// <summary>
        /// Item1 is the fixed key "ID_DriveOverview_ProductFilter" and Item2 is the selected
        /// series. A null RangeFilter also yields empty strings, although only the selection filter
        /// is read.
        /// </summary>
        private static Tuple<string, string> GetProductFilterStatuses(ProductFilterSettings filter)
        {
            if (filter?.SelectionFilter is null || filter.RangeFilter is null)
            {
                return new Tuple<string, string>(string.Empty, string.Empty);
            }

            // Only the first criterion with id "ID_ProductSeries" counts, and any later duplicate
            // is ignored.
            var productSeries = filter.SelectionFilter.FirstOrDefault(s => s.CriteriaId == "ID_ProductSeries");
            if (productSeries is null || productSeries.SelectedValues.Count == 0)
            {
                return new Tuple<string, string>(string.Empty, string.Empty);
            }

            // With several series selected they are joined one per line, e.g. two series give
            // "A,\nB". Exactly one value is present otherwise, as an empty selection list returns
            // early above.
            var status = productSeries.SelectedValues.Count > 1
                ? string.Join(",\n", productSeries.SelectedValues)
                : productSeries.SelectedValues[0];

            return new Tuple<string, string>("ID_DriveOverview_ProductFilter", status);
        }
    }
}
