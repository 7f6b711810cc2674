/*
 * Groups several pin-assignment print items under one IdentifiableText. It stores the sequence it
 * is given as is, without enumerating it.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class PinAssignmentObject
{
    public PinAssignmentObject(IEnumerable<PinAssignmentPrintObject> pinAssignmentObjects)
    {
        PinAssignmentObjects = pinAssignmentObjects;
    }

    public string IdentifiableText { get; set; }
    public IEnumerable<PinAssignmentPrintObject> PinAssignmentObjects { get; set; }
}
