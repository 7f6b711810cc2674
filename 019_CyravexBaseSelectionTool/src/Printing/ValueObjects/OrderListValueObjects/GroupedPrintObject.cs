/*
 * Print model for a grouped order list. It holds the localized column headers, header text, total
 * price text, price-on-request text, footnote and logo, plus the groups to print. Every header and
 * price field is a string, so prices arrive already formatted; only the group list has an initial
 * value, an empty list.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;

public class GroupedPrintObject : IPrintObject
{
    public IList<GroupDataObject> GroupDataObjects { get; set; } = new List<GroupDataObject>();
    public string ArticleNumberHeader { get; set; }
    public string DescriptionHeader { get; set; }
    public string ConfiguredCountHeader { get; set; }
    public string AllCountHeader { get; set; }
    public string QuantityHeader { get; set; }
    public string SinglePartsHeader { get; set; }
    public string ListPriceHeader { get; set; }
    public string SumPrizeHeader { get; set; }
    public string DeviceHeader { get; set; }
    public string GroupHeader { get; set; }
    public string ProjectHeader { get; set; }
    public string HeaderText { get; set; }
    public string TotalPriceHeader { get; set; }
    public string SumPrice { get; set; }
    public string PriceOnRequest { get; set; }
    public byte[] HeaderLogoBytes { get; set; }
    public string PriceFootNote { get; set; }
}
