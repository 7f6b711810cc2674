/*
 * Holds the result of a technical comparison: the row tree plus a status per mlfb.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public class CompareTable
{
    /// <summary>
    /// Überordnung für verschachtelten Baum
    /// </summary>
    public IList<ICompareTreeRow> CompareTree { get; set; }

    public IDictionary<string, ComparisonStatus> CompareTableResultsByMlfb { get; }

    /// <summary>
    /// Both collections start empty; CompareTree may be replaced later, while the status dictionary
    /// can only be filled.
    /// </summary>
    public CompareTable()
    {
        CompareTree = new List<ICompareTreeRow>();
        CompareTableResultsByMlfb = new Dictionary<string, ComparisonStatus>();
    }
}
