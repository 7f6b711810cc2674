/*
 * Holds comparison results keyed by mlfb, plus the tree rows; both start empty and cannot be
 * replaced, only filled.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public class CompareData
{
    public IDictionary<string, ComparisonStatus> CompareBuilderResultsByMlfb { get; }

    public IList<ICompareTreeRow> CompareTreeRows { get; }

    public CompareData()
    {
        CompareBuilderResultsByMlfb = new Dictionary<string, ComparisonStatus>();
        CompareTreeRows = new List<ICompareTreeRow>();
    }
}
