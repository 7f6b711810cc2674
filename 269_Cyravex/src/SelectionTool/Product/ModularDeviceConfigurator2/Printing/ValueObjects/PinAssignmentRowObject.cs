/*
 * One printed table row built from a sequence of texts, each text becoming a cell. The first cell
 * is flagged as the first column at construction. Setting IsFirstRow copies that flag onto every
 * cell, so the row and its cells stay in step.
 */
using Cyravex.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class PinAssignmentRowObject
{
    private bool _isFirstRow;

    public PinAssignmentRowObject(IEnumerable<string> row)
    {
        PinAssignmentRow = row.Select(item => new PinAssignmentCellObject(item)).ToList();

        if(PinAssignmentRow.Any())
        {
            PinAssignmentRow.First().IsInFirstColumn = true;
        }
    }

    public IList<PinAssignmentCellObject> PinAssignmentRow { get; }

    public bool IsFirstRow
    {
        get => _isFirstRow;
        set
        {
            _isFirstRow = value; 
            UpdateCellObjectIsInRow(value);
        }
    }

    private void UpdateCellObjectIsInRow(bool value)
    {
        PinAssignmentRow.ForEach(cell => {cell.IsInFirstRow = value;});
    }
}
