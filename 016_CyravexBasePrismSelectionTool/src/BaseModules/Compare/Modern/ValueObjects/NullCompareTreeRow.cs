/*
 * Null-object tree row that reports empty text, no flags and no values.
 */
using System.Collections.Generic;

using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public class NullCompareTreeRow : ICompareTreeRow
{
    public string Id => "";

    public string LocalizedText => "";

    public bool IsHeader => false;

    public int Indentation => 0;

    /// <summary>
    /// Should only contain numeric range values
    /// </summary>
    public IEnumerable<string> NumericRangeItems => new List<string>();

    public bool IsTop20Property => false;

    /// <summary>
    /// Each read returns a new empty list, so anything added to it is lost.
    /// </summary>
    public IList<(string Mlfb, ValueWithUnit Value)> RowValues => new List<(string Mlfb, ValueWithUnit Value)>();

    /// <summary>
    /// Unterelement für verschachtelten Baum
    /// </summary>
    public IList<ICompareTreeRow> ChildrenRows { get; set; }
}
