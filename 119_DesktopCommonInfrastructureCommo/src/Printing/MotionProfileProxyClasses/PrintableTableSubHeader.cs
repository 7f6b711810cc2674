/*
 * Adds a list of sub-header entries to a printable table. The list starts empty, so callers can
 * add to it at once.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;

public class PrintableTableSubHeader<T>: PrintableTable<T>
{
    public List<SubHeaderData> SubHeaders { get; set; }

    public PrintableTableSubHeader()
    {
        SubHeaders = new();
    }
}
