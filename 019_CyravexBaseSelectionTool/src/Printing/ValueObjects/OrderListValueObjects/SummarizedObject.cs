/*
 * One order-list row: article number, description, counts, quantity, single parts, list price and
 * sum, all held as strings.
 */
namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;

public class SummarizedObject
{
    public string AllCount { get; set; }
    public string ArticleNumber { get; set; }
    public string ConfiguredCount { get; set; }
    public string Description { get; set; }
    public string ListPrice { get; set; }
    public string Quantity { get; set; }
    public string SingleParts { get; set; }
    public string SumPrize { get; set; }
}
