/*
 * Order-list print model whose groups form a tree. Each HierarchicalGroupDataObject has an Id and
 * ParentId, a formatted group price, an optional numeric price and one grouped row.
 * HierarchicalOrderListPrintObject copies the headers and texts from an existing grouped print
 * object and starts an empty list of these nodes.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;

public class HierarchicalGroupDataObject
{
    public string Group { get; set; }
    public string GroupPrice { get; set; }
    public bool PriceOnRequest { get; set; }
    public double? Price { get; set; }
    public GroupedObject GroupedObject { get; set; }
    public string ParentId { get; set; }
    public string Id { get; set; }
    public string Currency { get; set; } = string.Empty;
}

public class HierarchicalOrderListPrintObject : GroupedPrintObject
{
    /// <summary>
    /// This hides the inherited GroupDataObjects. Code that uses the object as a GroupedPrintObject
    /// sees the base list, which this constructor leaves empty.
    /// </summary>
    public List<HierarchicalGroupDataObject> GroupDataObjects { get; set; }

    /// <summary>
    /// HeaderLogoBytes is not copied and stays null until set. A null argument throws when its
    /// first header is read.
    /// </summary>
    public HierarchicalOrderListPrintObject(GroupedPrintObject groupedPrintObject)
    {
        ArticleNumberHeader = groupedPrintObject.ArticleNumberHeader;
        DescriptionHeader = groupedPrintObject.DescriptionHeader;
        ConfiguredCountHeader = groupedPrintObject.ConfiguredCountHeader;
        AllCountHeader = groupedPrintObject.AllCountHeader;
        QuantityHeader = groupedPrintObject.QuantityHeader;
        SinglePartsHeader = groupedPrintObject.SinglePartsHeader;
        ListPriceHeader = groupedPrintObject.ListPriceHeader;
        SumPrizeHeader = groupedPrintObject.SumPrizeHeader;
        DeviceHeader = groupedPrintObject.DeviceHeader;
        GroupHeader = groupedPrintObject.GroupHeader;
        ProjectHeader = groupedPrintObject.ProjectHeader;
        HeaderText = groupedPrintObject.HeaderText;
        TotalPriceHeader = groupedPrintObject.TotalPriceHeader;
        PriceFootNote = groupedPrintObject.PriceFootNote;
        SumPrice = groupedPrintObject.SumPrice;
        PriceOnRequest = groupedPrintObject.PriceOnRequest;
        GroupDataObjects = new List<HierarchicalGroupDataObject>();
    }
}
