/*
 * Holds the key-value pairs of a general data block. The dictionary stays null until it is
 * assigned.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class TableData : GeneralData
    {
        public Dictionary<string, string> DataDictionary { get; set; }
    }
}
