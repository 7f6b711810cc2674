/*
 * Pairs a numeric Index with the list of parameter rows that belong to it.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses
{
    public class FurtherLoadRow
    {
        public int Index { get; set; }

        public List<ParameterRow> Rows { get; set; }
    }
}
