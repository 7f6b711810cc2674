/*
 * One pin-assignment table cell, with flags saying whether it sits in the header row or the first
 * column.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class PinAssignmentCellObject : BasicPrintObject
{
    public PinAssignmentCellObject(string text) : base(text)
    {
    }

    public bool IsInFirstColumn { get; set; }
    public bool IsInFirstRow { get; set; }
}
