/*
 * Holds one printed cell: its row name, its value and its column title.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;

public class CompareObject
{
    public string Text { get; set; }
    public string TextValue { get; set; }
    public string ColumnText { get; set; }
}
