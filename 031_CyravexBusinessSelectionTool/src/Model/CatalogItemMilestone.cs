/*
 * Holds a catalog item milestone as a nullable numeric type and a date kept as an unparsed string.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model;

public class CatalogItemMilestone
{
    public CatalogItemMilestone()
    {
    }

    public CatalogItemMilestone(int? type, string date)
    {
        Type = type;
        Date = date;
    }

    public int? Type { get; set; }
    public string Date { get; set; }
}
