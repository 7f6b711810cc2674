/*
 * Turns a product matrix table into compatibility constraints. Column 0 holds controller Mlfbs,
 * each other named column stands for an article, and a blank cell marks that row's controller as
 * not compatible with that article. LoadFrom yields one constraint for each column that has at
 * least one blank cell.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
    class ConstraintLoader
    {
        private const int ControllerMlfbColumnIndex = 0;

        public IEnumerable<SidoorConfigurationConstraint> LoadFrom(DataTable productMatrix)
        {
            foreach (DataColumn productMatrixColumn in productMatrix.Columns)
            {
                // Skips columns with blank names, and skips the controller column itself, which is
                // found by position rather than by name.
                if (string.IsNullOrWhiteSpace(productMatrixColumn.ColumnName) ||
                    productMatrix.Columns.IndexOf(productMatrixColumn) == ControllerMlfbColumnIndex)
                {
                    continue;
                }

                var notCompatibleArticles = ExtractNonCompatibleArticlesFrom(productMatrixColumn, productMatrix).ToList();
                // A column with no blank cell imposes nothing and produces no constraint.
                if (!notCompatibleArticles.Any())
                {
                    continue;
                }

                var constraint = new SidoorConfigurationConstraint(productMatrixColumn.ColumnName, notCompatibleArticles);
                yield return constraint;
            }
        }

        private static IEnumerable<string> ExtractNonCompatibleArticlesFrom(DataColumn column, DataTable productMatrix)
        {
            foreach (DataRow row in productMatrix.Rows)
            {
                var rowValue = row[column].ToString();
                if (string.IsNullOrWhiteSpace(rowValue))
                {
                    yield return row[ControllerMlfbColumnIndex].ToString();
                }
            }
        }
    }
}
