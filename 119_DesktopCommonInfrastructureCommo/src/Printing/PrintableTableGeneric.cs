/*
 * Pairs typed rows with a typed header object. The new() constraint lets the constructor create an
 * empty header, and the rows start as an empty list.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing;

public class PrintableTableGeneric<T, V> : GeneralData where V : ITableHeader, new()
{
    public V Headers { get; set; }

    public List<T> Rows { get; set; }

    public PrintableTableGeneric()
    {
        Headers = new();
        Rows = new();
    }
}
