/*
 * Print item for one article's pin assignment. It holds the article numbers, texts and slot, plus
 * the table rows built once from a DataTable in the constructor. The first row is the column-name
 * header, and setting IsFirstRow on it marks each of its cells as a header cell.
 */
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class PinAssignmentPrintObject : PrintObjectWithSiemensHeader
{
    public PinAssignmentPrintObject(string mlfb, string accessoryMlfb, DataTable pinAssignmentTable)
    {
        Mlfb = mlfb;
        AccessoryMlfb = accessoryMlfb;

        PinAssignments = ProviderHelper.CreatePinAssignment(pinAssignmentTable).ToList();

        if (PinAssignments.Any())
        {
            PinAssignments.First().IsFirstRow = true;
        }
    }

    public string AccessoryMlfb { get; set; }
    public string AccessoryText { get; set; }
    public string ArticleText { get; set; }
    public string Mlfb { get; set; }
    public IList<PinAssignmentRowObject> PinAssignments { get; }
    public string Slot { get; set; }
}
