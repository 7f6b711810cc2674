/*
 * Holds the inputs of one reassignment. The constructor sets every property to an empty value, so
 * none starts as null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.UI.Frontend.Controls;

public class ReassignParameters
{
    public ReassignParameters()
    {
        ItemIds = Enumerable.Empty<string>();
        TargetCuId = string.Empty;
        DisableThis = string.Empty;
    }

    public IEnumerable<string> ItemIds { get; set; }

    public string TargetCuId { get; set; }

    public string DisableThis { get; set; }
}
