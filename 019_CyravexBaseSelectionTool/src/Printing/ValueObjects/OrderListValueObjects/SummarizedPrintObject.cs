/*
 * Print model for a flat order list. It holds localized column headers, header text, total price
 * text, price-on-request text, footnote and logo, plus the rows to print. It has
 * GroupedPrintObject's text fields except the device, group and project headers, and its row list
 * starts empty.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;

public class SummarizedPrintObject : IPrintObject
{
    public string AllCountHeader { get; set; }
    public string ArticleNumberHeader { get; set; }
    public string ConfiguredCountHeader { get; set; }
    public string DescriptionHeader { get; set; }
    public string ListPriceHeader { get; set; }
    public string QuantityHeader { get; set; }
    public string SinglePartsHeader { get; set; }
    public string SumPrizeHeader { get; set; }
    public string HeaderText { get; set; }
    public string TotalPriceHeader { get; set; }
    public string SumPrice { get; set; }
    public string PriceOnRequest { get; set; }
    public byte[] HeaderLogoBytes { get; set; }
    public string PriceFootNote { get; set; }
    public IList<SummarizedObject> PrintObjects { get; set; } = new List<SummarizedObject>();
}
