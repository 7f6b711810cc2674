// ICompareTreeRow: the interface that CompareTreeRow implements and its callers use (missing from the first commit).
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public interface ICompareTreeRow
{
    string Id { get; }
    string LocalizedText { get; }
    bool IsHeader { get; }
    int Indentation { get; }
    IEnumerable<string> NumericRangeItems { get; }
    bool IsTop20Property { get; }
    IList<(string Mlfb, ValueWithUnit Value)> RowValues { get; }
    IList<ICompareTreeRow> ChildrenRows { get; set; }
}
