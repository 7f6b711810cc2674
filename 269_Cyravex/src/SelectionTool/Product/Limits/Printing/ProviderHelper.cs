/*
 * Turns limit item view models into print value objects. Items are grouped by GroupName, and each
 * group becomes one LimitsPrintObject titled with its localized key. Each item in a group adds a
 * LimitsObject whose PropertyObjects come from a DataTable. Detailed mode lays the table out row
 * by row after a header entry; plain mode lays it out column by column.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects;
using Cyravex.SelectionTool.Product.Limits.ViewModel;

namespace Cyravex.SelectionTool.Product.Limits.Printing
{
    public static class ProviderHelper
    {
        /// <summary>
        /// Row-wise layout: first a "Columns" entry with localized headers, then one "Rows" entry
        /// per row. A table with columns Min and Max and two rows gives Columns[Min, Max],
        /// Rows[r1], Rows[r2]. Headers and cells are lazy queries, computed only when they are
        /// enumerated.
        /// </summary>
        private static IEnumerable<PropertyObject> CreateDetailedInnerLimits(DataTable dataTable, ITextAppComponent textAppComponent, System.Globalization.CultureInfo currentCulture)
        {
            var propertyObjects = new List<PropertyObject>();

            var innerColumns = dataTable.Columns.Cast<DataColumn>().Select(dataColumn => textAppComponent.GetText(dataColumn.ColumnName));
            propertyObjects.Add(new PropertyObject("Columns", innerColumns));

            foreach (DataRow row in dataTable.Rows)
            {
                var cells = row.ItemArray.Select(item =>
                {
                    if (!(item is CalculationResult itemAsCalculationResult))
                        return item.ToString();

                    // A CalculationResult without a value falls back to its ToString text.
                    return itemAsCalculationResult.ValueWithUnit.IsNull
                        ? item.ToString()
                        : itemAsCalculationResult.ValueWithUnit.AsLimitsDisplayValue(currentCulture);
                });

                propertyObjects.Add(new PropertyObject("Rows", cells));
            }

            return propertyObjects;
        }

        /// <summary>
        /// Column-wise layout: one entry per column, named by its localized header and holding that
        /// column's values in row order. The Min/Max example gives Min[r1, r2] and Max[r1, r2].
        /// </summary>
        private static IEnumerable<PropertyObject> CreateInnerLimits(DataTable dataTable, ITextAppComponent textAppComponent, System.Globalization.CultureInfo currentCulture)
        {
            var innerLimits =  new List<PropertyObject>();

            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                var description = textAppComponent.GetText(dataColumn.ColumnName);

                var allValues = new List<string>();

                foreach (DataRow row in dataTable.Rows)
                {
                    var cell = row[dataColumn];
                    if (cell is CalculationResult cellAsCalculationResult)
                    {
                        var cellValue = cellAsCalculationResult.ValueWithUnit.AsLimitsDisplayValue(currentCulture);
                        allValues.Add(cellValue);
                    }
                    else
                        allValues.Add(row[dataColumn].ToString());
                }

                innerLimits.Add(new PropertyObject(description, allValues));
            }

            return innerLimits;
        }

        public static IEnumerable<LimitsPrintObject> CreateLimitsData(ObservableCollection<LimitItemViewModel> limitItems, ITextAppComponent textAppComponent, bool withDetails, string identifiableText, System.Globalization.CultureInfo currentCulture)
        {
            var limitsPrintObjects = new List<LimitsPrintObject>();

            // Groups keep the order in which their first item appears in limitItems.
            foreach (var limitItemGroup in limitItems.GroupBy(item => item.GroupName))
            {
                var limitsPrintObject = new LimitsPrintObject(textAppComponent.GetText(limitItemGroup.Key)) { IdentifiableText = identifiableText};

                foreach (var limitItem in limitItemGroup)
                {
                    var localizedGroupName = textAppComponent.GetText(limitItem.LimitName);

                    // withDetails chooses both the source table and the layout.
                    var innerLimits = withDetails
                        ? CreateDetailedInnerLimits(limitItem.DetailsLimitsProperties, textAppComponent, currentCulture)
                        : CreateInnerLimits(limitItem.LimitProperties, textAppComponent, currentCulture);

                    limitsPrintObject.AddLimitsObject(localizedGroupName, innerLimits);
                }

                limitsPrintObjects.Add(limitsPrintObject);
            }

            return limitsPrintObjects;
        }
    }
}
