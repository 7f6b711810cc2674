/*
 * Flattens a DataTable whose first column holds row names into print objects, one per remaining
 * cell. Every object carries the same header and table header. Both the print provider and the
 * compare view model's PDF export send their table through this method.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;

public static class ComparePrintHelper
{
    public static List<ComparePrintObject> CreateTechnicalComparisonData(DataTable data, string headerText, string tableName)
    {
        var comparePrintObjects = new List<ComparePrintObject>();

        var columnTitles = data.Columns.Cast<DataColumn>().Select(dataColumn => dataColumn.ColumnName).ToList();

        foreach (DataRow dataRow in data.Rows)
        {
            string name = null;
            // Each cell is paired with its index so the first cell becomes the row name and later
            // cells match their column titles by position.
            foreach ((object val, int i) in dataRow.ItemArray.Select((val, i) => (val, i)))
            {
                if (i == 0)
                    name = val.ToString();
                else
                {
                    var cObj = new CompareObject
                    {
                        ColumnText = columnTitles[i],
                        Text = name,
                        TextValue = val.ToString(),
                    };

                    // Each cell becomes its own print object, so a table with columns Name, A and
                    // B and two rows yields four objects.
                    comparePrintObjects.Add(new ComparePrintObject(cObj.Yield())
                    {
                        Header = headerText,
                        TableHeader = tableName,
                    });
                }
            }
        }

        return comparePrintObjects;
    }
}
