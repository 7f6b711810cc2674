/*
 * Print object holding the compare rows and header texts for one printed entry.
 */
using System.Collections.Generic;

using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;

public class ComparePrintObject : PrintObjectWithSiemensHeader
{
    public ComparePrintObject(IEnumerable<CompareObject> rows, string headerText)
    {
        Rows = rows;
        Header = headerText;
    }

    /// <summary>
    /// ComparePrintHelper uses this form and sets Header and TableHeader afterwards; neither
    /// constructor sets RowNameHeader.
    /// </summary>
    public ComparePrintObject(IEnumerable<CompareObject> rows)
    {
        Rows = rows;
    }

    public string Header { get; set; }
    public string RowNameHeader { get; set; }
    public string TableHeader { get; set; }
    public IEnumerable<CompareObject> Rows { get; set; }
}
