using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Reporting
{
    /// <summary>
    /// Creator for the instances of the class <c> TableReportingObject </c>.
    /// </summary>
    public static class TableReportingObjectCreator
    {
        /// <summary>
        /// Creates table reporting object.
        /// </summary>
        /// <param name="header1">First header.</param>
        /// <param name="header2">Second header.</param>
        /// <param name="tableName">Table name.</param>
        /// <param name="rows">Rows.</param>
        /// <returns>New <c> TableReportingObject </c>.</returns>
        public static TableReportingObject CreateTable(string header1, string header2, string tableName, IEnumerable<TableRowReportingObject> rows)
        {
            // A null rows argument gives a table with headers and no rows.
            var returnValue = new TableReportingObject { Header1 = header1, Header2 = header2, SettingsName = tableName };
            returnValue.AddRows(rows);
            return returnValue;
        }
    }
}
