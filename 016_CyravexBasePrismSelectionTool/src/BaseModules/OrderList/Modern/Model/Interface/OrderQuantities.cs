using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;

/// <summary> The order quantities of an entry in an Order List Modern. </summary>
public class OrderQuantities
{
    private readonly int _actualOrderQuantity;

    private readonly int _configuredQuantity;

    private readonly int _minimumOrderQuantity;

    private readonly OrderListModernModel _model;

    private readonly int _totalOrderQuantity;

    private readonly string _unit;

    /// <summary> Initializes a new instance of the <see cref="OrderQuantities" /> class. </summary>
    /// <param name="model"> The model. </param>
    /// <param name="orderQuantity"> The order quantity. </param>
    /// <param name="fullMlfb"> The full MLFB. </param>
    /// <param name="container"> The container. </param>
    public OrderQuantities(OrderListModernModel model, int orderQuantity, Mlfb fullMlfb, Identifiable? container)
    {
        _model = model;

        _actualOrderQuantity = orderQuantity;
        var details = model.GetDetailsTypes(fullMlfb, orderQuantity, container);
        // The details-type check decides which info text is shown and whether the minimum order
        // quantity is read at all.
        IsMinimumOrderQuantityType = details.Contains("MininumOrderQuantity");

        _unit = _model.GetOrderQuantityUnit(fullMlfb.OrderNumber);

        _configuredQuantity = _model.GetConfiguredCount(fullMlfb);
        _totalOrderQuantity = _model.GetOrderQuantityForMlfb(fullMlfb, null);
        PackageSize = _model.GetPackageSize(fullMlfb.OrderNumber);

        // Without the minimum order quantity type, _minimumOrderQuantity stays 0, so
        // MinimumOrderQuantityValue then shows a quantity of 0.
        if (IsMinimumOrderQuantityType)
        {
            _minimumOrderQuantity = _model.ProductService.GetArticlePropertyValue(fullMlfb.OrderNumber, "MinProposedOrderQuantity").AsInt();
        }
    }

    /// <summary> Gets the configured quantity text. </summary>
    public string ConfiguredQuantityText => GetText("OrderListModern.Info.SingleItemsConfiguredQuantity");

    /// <summary> Gets the configured quantity value. </summary>
    public string ConfiguredQuantityValue => GetQuantityUnitText(_configuredQuantity);

    /// <summary> Gets the information text which appears in the bottom area </summary>
    public string InfoText
    {
        get
        {
            // The minimum order quantity text takes precedence over the package text. Both formats
            // receive the order list quantity as argument 0.
            if (IsMinimumOrderQuantityType)
            {
                return string.Format(GetText("OrderListModern.Info.OverviewText.MoQ"), OrderListQuantity, GetQuantityUnitText(_minimumOrderQuantity));
            }

            return string.Format(GetText("OrderListModern.Info.OverviewText.Package"), OrderListQuantity, TotalOrderQuantityValue);
        }
    }

    /// <summary> Gets a value indicating whether this instance is minimum order quantity type. </summary>
    public bool IsMinimumOrderQuantityType { get; }

    /// <summary> Minimum order quantity text. </summary>
    public string MinimumOrderQuantityText => GetText("OrderListModern.Info.MinimumOrderQuantity");

    /// <summary> Gets the minimum order quantity value. </summary>
    public string MinimumOrderQuantityValue => GetQuantityUnitText(_minimumOrderQuantity);

    private int NumberOfPackages
    {
        get
        {
            // Rounds up to whole packages. If the total is not a multiple of PackageSize, adding
            // one PackageSize before the integer division gives the ceiling; for example, 25 with
            // PackageSize 10 gives (10 + 25) / 10 = 3. A PackageSize of 0 makes both branches
            // throw DivideByZeroException.
            if (_totalOrderQuantity % PackageSize != 0)
            {
                return (PackageSize + _totalOrderQuantity) / PackageSize;
            }
            else
            {
                // An exact multiple needs no extra package; for example, 30 with PackageSize 10
                // gives 3.
                return _totalOrderQuantity / PackageSize;
            }
        }
    }

    /// <summary>
    /// The part of the total already in the order list, excluding this entry's own unused quantity;
    /// for example, a total of 12 with an actual of 5 gives 7.
    /// </summary>
    private int OrderListQuantity => _totalOrderQuantity - _actualOrderQuantity;

    /// <summary> Gets the order list quantity text. </summary>
    public string OrderListQuantityText => GetText("OrderListModern.Info.SingleItemsInOrderList");

    /// <summary> Gets the order list quantity value. </summary>
    public string OrderListQuantityValue => GetQuantityUnitText(OrderListQuantity);

    /// <summary> Gets or sets the size of the package. </summary>
    public int PackageSize { get; set; }

    /// <summary>
    /// Single quantities for package articles are shown in the "ST" unit, so "PK" is only used when
    /// counting packages.
    /// </summary>
    private string SingleUnit => (_unit == "PK") ? "ST" : _unit;

    /// <summary> Gets the total order quantity text. </summary>
    public string TotalOrderQuantityText => GetText("OrderListModern.Info.OrderQuantity");

    /// <summary> Gets the Total order quantity value. </summary>
    public string TotalOrderQuantityValue => GetQuantityUnitTextForPackages(_totalOrderQuantity);

    /// <summary> Gets the unused order quantity text. </summary>
    public string UnusedOrderQuantityText => GetText("OrderListModern.Info.UnusedQuantity");

    /// <summary> Gets the unused order quantity value. </summary>
    public string UnusedOrderQuantityValue => GetQuantityUnitText(_actualOrderQuantity);

    /// <summary> Gets the quantity unit text. </summary>
    /// <param name="quantity"> The quantity. </param>
    private string GetQuantityUnitText(int quantity)
    {
        return _model.GetQuantityUnitText(quantity, SingleUnit);
    }

    /// <summary> Gets the quantity unit text for packages. </summary>
    /// <param name="quantity"> The quantity. </param>
    private string GetQuantityUnitTextForPackages(int quantity)
    {
        if (_unit == "PK")
        {
            // Package articles show the package count first and then the single quantity in
            // brackets. Both use the localized unit text, each with its own singular or plural
            // form.
            return _model.GetQuantityUnitText(NumberOfPackages, _unit) + " (" + _model.GetQuantityUnitText(quantity, SingleUnit) + ")";
        }

        return _model.GetQuantityUnitText(quantity, SingleUnit);
    }

    /// <summary> Gets the text. </summary>
    /// <param name="textId"> The text identifier. </param>
    private string GetText(string textId)
    {
        return _model.LocaleText.GetText(textId);
    }
}
