/*
 * Turns a rule grid read into a DataTable into a SimocodeConfigurationTable. Rows with a non-blank
 * first cell are simocode rows; every other row supplies article mlfbs, grouped by the column they
 * stand in. For each simocode row, each article column yields one restriction group for that
 * column's articles. That group's allowed count is read from the simocode row's cell in the same
 * column.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory
{
    public class SimocodeConfigurationTableFactory
    {
        private readonly IProductService _productService;

        public SimocodeConfigurationTableFactory(IProductService productService)
        {
            _productService = productService;
        }

        public SimocodeConfigurationTable CreateFrom(DataTable dataTable)
        {
            // Example with columns named "0", "1", "2": row 0 holds "", "A1", "A2" and row 1 holds
            // "S1", "2", "". S1 is the only simocode row, and row 0 gives A1 in column 1 and A2 in
            // column 2. So S1 gets a group allowing 2 for A1 and a group allowing 0 for A2.
            var simocodeMlfbs = SimocodeMlfbs(dataTable).ToList();
            var articleMlfbs = CellsWithArticleMlfbs(dataTable, simocodeMlfbs).ToList();
            var articleMlfbColumns = articleMlfbs.Select(c => c.Column).Distinct().ToList();

            var configuration = new SimocodeConfigurationTable(_productService);
            foreach (var simocodeCell in simocodeMlfbs)
            {
                var articleGroup = CreateArticleGroup(dataTable, simocodeCell, articleMlfbColumns, articleMlfbs);
                // Dictionary.Add throws if the same simocode mlfb appears in two rows.
                configuration.Add(simocodeCell.Value, articleGroup);
            }

            return configuration;
        }

        private SimocodeMaxPluggedModuleRestrictionGroupList CreateArticleGroup(DataTable dataTable,
            DataTableEntry simocodeCell,
            IEnumerable<int> articleColumnIndices,
            IReadOnlyCollection<DataTableEntry> cellsWithArticleMlfbs)
        {
            var group = new SimocodeMaxPluggedModuleRestrictionGroupList(simocodeCell.Value);
            foreach (var articleColumnIndex in articleColumnIndices)
            {
                var articleMlfbsOfColumn =
                    cellsWithArticleMlfbs.Where(c => c.Column == articleColumnIndex).Select(c => c.Value);
                // A DBNull or null cell becomes an empty string here and so counts as 0 allowed.
                var relationCellValue = dataTable.Rows[simocodeCell.Row][articleColumnIndex]?.ToString() ?? string.Empty;
                var restriction = RestrictionGroupFromCell(relationCellValue, articleMlfbsOfColumn);
                group.Add(restriction);
            }

            return group;
        }

        private SimocodeMaxPluggedModuleRestrictionGroup RestrictionGroupFromCell(string relationCellValue,
            IEnumerable<string> articleMlfb)
        {
            if (string.IsNullOrWhiteSpace(relationCellValue))
            {
                return SimocodeMaxPluggedModuleRestrictionGroup.CantBePlugged(articleMlfb);
            }

            // Any text that is neither blank nor an integer, such as "x", still allows one module;
            // a negative integer is passed on unchanged.
            if (int.TryParse(relationCellValue, out var amount))
            {
                return SimocodeMaxPluggedModuleRestrictionGroup.MayBePlugged(amount, articleMlfb);
            }

            // Fall back to allowing a single module.
            return SimocodeMaxPluggedModuleRestrictionGroup.MayBePlugged(1, articleMlfb);
        }

        /// <summary>
        ///     The article mlfbs are articles that share a relation between them.
        ///     The cells lie in the rows that hold no simocode mlfb.
        /// </summary>
        private IEnumerable<DataTableEntry> CellsWithArticleMlfbs(DataTable dataTable,
            IEnumerable<DataTableEntry> simocodeMlfbCells)
        {
            // A column's group collects article mlfbs from every non-simocode row, so two article
            // rows in one column both fall under the same count.
            var rowsWithSimocodeMlfbs = simocodeMlfbCells.Select(s => s.Row).Distinct().ToList();
            var rowsToCheck = ArticleRows(dataTable, rowsWithSimocodeMlfbs).ToList();

            foreach (DataColumn column in dataTable.Columns)
            {
                foreach (var row in rowsToCheck)
                {
                    var data = dataTable.Rows[row][column.ColumnName]?.ToString();
                    // Only null or empty cells are skipped here, unlike the whitespace test used
                    // to find simocode rows.
                    if (string.IsNullOrEmpty(data))
                    {
                        continue;
                    }

                    yield return new DataTableEntry(row, Index(column), data);
                }
            }
        }

        private int Index(DataColumn ofColumn)
        {
            if (ofColumn == null)
            {
                return 0;
            }

            // Column numbers come from parsing the column name, with 0 on failure, while
            // CreateArticleGroup reads cells by position. The two agree only when columns are
            // named by their zero-based index.
            int.TryParse(ofColumn.ColumnName, out var index);
            return index;
        }

        private IEnumerable<int> ArticleRows(DataTable dataTable, IEnumerable<int> rowRange)
        {
            return Enumerable.Range(0, dataTable.Rows.Count).Except(rowRange);
        }

        private IEnumerable<DataTableEntry> SimocodeMlfbs(DataTable dataTable)
        {
            var rowCount = dataTable.Rows.Count;
            for (var row = 0; row < rowCount; row++)
            {
                var entry = dataTable.Rows[row][0]?.ToString();

                if (!string.IsNullOrWhiteSpace(entry))
                {
                    yield return new DataTableEntry(row, 0, entry);
                }
            }
        }

        private sealed class DataTableEntry
        {
            public DataTableEntry(int row, int column, string value)
            {
                Row = row;
                Column = column;
                Value = value;
            }

            public int Row { get; }
            public int Column { get; }
            public string Value { get; }
        }
    }
}
