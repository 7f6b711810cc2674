/*
 * Order-list group with a name, a group price and currency, and a price-on-request flag. Its rows
 * are summarized rows extended with device and project.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;

public class GroupDataObject
{
    public string Group { get; set; }
    public double GroupPrice { get; set; }
    public bool PriceOnRequest { get; set; }
    public IList<GroupedObject> GroupedObjects { get; set; } = new List<GroupedObject>();
    public string Currency { get; set; } = string.Empty;
}

public class GroupedObject : SummarizedObject
{
    public string Device { get; set; }
    public string Project { get; set; }
}
