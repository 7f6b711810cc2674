using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Siemens.Dalrilin.CPD.Product.Reporting
{
    /// <summary>
    /// Table with two headers and rows for reporting.
    /// </summary>
    public class TableReportingObject
    {
        /// <summary>
        /// First header.
        /// </summary>
        public string Header1 { get; set; }

        /// <summary>
        /// Second header.
        /// </summary>
        public string Header2 { get; set; }

        /// <summary>
        /// Name of settings in the report designer.
        /// </summary>
        public string SettingsName { get; set; }

        /// <summary>
        /// Rows.
        /// </summary>
        public Collection<TableRowReportingObject> Rows { get; } = new Collection<TableRowReportingObject>();


        /// <summary>
        /// Adds rows.
        /// </summary>
        /// <param name="list">List of values.</param>
        public void AddRows(Dictionary<string, string> list)
        {
            // A null list adds nothing and raises no error.
            if (list == null)
            {
                return;
            }

            // Rows follow the dictionary's enumeration order, with the key as the first value and
            // the value as the second.
            foreach (KeyValuePair<string, string> keyValuePair in list)
            {
                Rows.Add(new TableRowReportingObject(keyValuePair.Key, keyValuePair.Value));
            }
        }

        /// <summary>
        /// Adds rows.
        /// </summary>
        /// <param name="list">List of values.</param>
        public void AddRows(IEnumerable<TableRowReportingObject> list)
        {
            if (list == null)
            {
                return;
            }

            // Row objects are added as they are, not copied, and duplicates are kept.
            foreach (var keyValuePair in list)
            {
                Rows.Add(keyValuePair);
            }
        }
    }
}
