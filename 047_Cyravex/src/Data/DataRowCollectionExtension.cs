using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.Data
{
    /// <summary>
    /// Provides behavours for handling DataRowCollections.
    /// </summary>
    public static class DataRowCollectionExtension
    {
        /// <summary>
        /// Projects a DataRowCollection to flat list.
        /// </summary>
        /// <param name="rowCollection">The table to project.</param>
        /// <returns>Returns enumerable of rows.</returns>
        public static IEnumerable<DataRow> ToList(this DataRowCollection rowCollection)
        {
            // The result is a lazy projection, not a List, so it reflects the collection at the
            // time of enumeration.
            return rowCollection.Cast<object>().Select(row => row as DataRow);
        }
    }
}
