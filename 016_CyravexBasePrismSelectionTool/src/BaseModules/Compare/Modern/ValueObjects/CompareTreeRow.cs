/*
 * Tree row of the comparison, holding a property id and text, header and top-20 flags, child rows,
 * and the value found for each mlfb.
 */
using System.Collections.Generic;

using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public class CompareTreeRow : ICompareTreeRow
{
    /// <summary>
    /// Properties Id to reference original Property object
    /// </summary>
    public string Id { get; }
    public string LocalizedText { get; }
    public bool IsHeader { get; }
    public int Indentation { get; }
    /// <summary>
    /// Should only contain numeric range values
    /// </summary>
    public IEnumerable<string> NumericRangeItems { get; }
    public bool IsTop20Property { get; }

    /// <summary>
    /// The list is filled after construction, and each entry pairs an mlfb with its value, so a row
    /// compared across three articles holds three pairs.
    /// </summary>
    public IList<(string Mlfb, ValueWithUnit Value)> RowValues { get; } 

    /// <summary>
    /// Unterelement für verschachtelten Baum 
    /// </summary>
    public IList<ICompareTreeRow> ChildrenRows { get; set; }
    
    /// <summary>
    /// No constructor assigns Indentation, so it reads 0.
    /// </summary>
    public CompareTreeRow(string id, string localizedText, bool isHeader, IEnumerable<string> numericRangeItems, bool isTop20Property)
    {
        Id = id;
        LocalizedText = localizedText;
        IsHeader = isHeader;
        NumericRangeItems = numericRangeItems;
        ChildrenRows = new List<ICompareTreeRow>();
        IsTop20Property = isTop20Property;
        RowValues = new List<(string Mlfb, ValueWithUnit Value)>();
    }

    /// <summary>
    /// This shorter form leaves IsHeader and IsTop20Property false and NumericRangeItems null.
    /// </summary>
    public CompareTreeRow(string id, string localizedText)
    {
        Id = id;
        LocalizedText = localizedText;
        RowValues = new List<(string Mlfb, ValueWithUnit Value)>();
        ChildrenRows = new List<ICompareTreeRow>();
    }
}
