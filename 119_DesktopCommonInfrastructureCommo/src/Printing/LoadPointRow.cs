/*
 * Groups the parameter rows that belong to the load point at Index.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class LoadPointRow
    {
        public int Index { get; set; }

        public List<ParameterRow> Rows { get; set; }
    }
}
