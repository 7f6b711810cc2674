/*
 * Both tests build an OrderOptimizationManager whose only live dependency is a product service
 * mock. That mock's article properties (packaging unit, price quantity unit, minimum order
 * quantity) decide how order quantities turn into mall quantities. The Manager helper builds the
 * list model without running its constructor and sets only its product service. Each test then
 * checks OrderQuantity and MallOrderQuantity.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The packaging step of the mall export: order list items become the quantities the cart orders, in packs or rounded
/// up to the article's minimum order quantity.
/// </summary>
public class OrderOptimizationManagerTests
{
    private const string Terminal = "6ES7193-6BP00-0DA0";

    [Fact]
    public void TwoItemsOfOnePackedArticleAreOrderedOnceWithTheirSummedQuantity()
    {
        // 3 + 4 = 7 pieces in packs of 5 needs ceil(7 / 5) = 2 packs, while the item still records
        // 7 pieces.
        var manager = Manager(("PackagingUnit", 5.As(Unit.Number)), ("PriceQuantityUnit", "PK".As(Unit.String)));

        // Both items carry the same order number, and Assert.Single requires them to be merged
        // into one package.
        var package = Assert.Single(manager.OptimizePackagesInOrderItems(
            [new OrderListItem(Terminal, "", 3, 3, "1"), new OrderListItem(Terminal, "", 4, 4, "2")]));

        Assert.Equal(7, package.OrderQuantity);
        Assert.Equal(2, package.MallOrderQuantity);
    }

    [Fact]
    public void AnArticlePricedPerPieceIsRoundedUpToItsMinimumOrderQuantity()
    {
        var manager = Manager(("PackagingUnit", 1.As(Unit.Number)), ("PriceQuantityUnit", "ST".As(Unit.String)),
            ("MinProposedOrderQuantity", 10.As(Unit.Number)));

        // A minimum of 10 moves 23 pieces up to the next multiple of 10, which is 30.
        Assert.Equal(30, manager.OptimizePackagesInSingleOrderItem(new OrderListItem(Terminal, "", 23, 23, "1")).MallOrderQuantity);
    }

    private static OrderOptimizationManager Manager(params (string Property, ValueWithUnit Value)[] properties)
    {
        var product = new Mock<IProductService>();
        // Every other article and property gets a null value. The per-property setups below are
        // made later, so Moq uses them for Terminal.
        product.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(Unit.String));
        foreach (var (property, value) in properties)
        {
            product.Setup(p => p.GetArticlePropertyValue(Terminal, property)).Returns(value);
        }

        // The model's constructors take popup and dialog services this host cannot load; the packaging reads only the
        // product service.
        var model = (OrderListModernModel)RuntimeHelpers.GetUninitializedObject(typeof(OrderListModernModel));
        // Sets ProductService through its backing field. If the field is renamed, the
        // null-forgiving lookup fails here with a NullReferenceException.
        typeof(OrderListModernModel).GetField("<ProductService>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)!
            .SetValue(model, product.Object);
        // The solution graph is an empty loose mock, since packaging only reads the model.
        return new OrderOptimizationManager(model, Mock.Of<ISolutionGraph>());
    }
}
