using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// generic data type to handle multiple data rows
    /// </summary>
    public class DataRowList<T> : GeneralData
    {
        /// <summary>
        /// Table data rows, any class can be given
        /// </summary>
        public List<T> DataRows { get; set; }
    }
}
