/*
 * Merges order-list items that share a package Mlfb into one item and rounds the quantity of that
 * item. An article counts as a package when its PackagingUnit is above 1. Articles priced per "PK"
 * are rounded to a number of packs. Other articles are rounded to a multiple of
 * MinProposedOrderQuantity. The product data for all of this comes from the model's
 * ProductService. GetOptimizedOrderItems takes a different path: it lets the user confirm the
 * result in a modal popup.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;

public class OrderOptimizationManager
{
    private const string PieceUnit               = "ST";
    private readonly OrderListModernModel _model;
    private readonly ISolutionGraph       _graph;

    public OrderOptimizationManager(OrderListModernModel model, ISolutionGraph graph)
    {
        _model = model;
        _graph = graph;
    }

    /// <summary>
    /// Sums OrderQuantity and ConfiguredQuantity over every item with the package's Mlfb, then
    /// copies Ean, Uid, Container, Currency and price from the first such item. First() needs at
    /// least one item with that Mlfb in orderItems.
    /// </summary>
    private OrderListItem GetNewOrderItemForPackage(List<OrderListItem> orderItems, OrderListItem package, ValueWithUnit priceQuantityUnit)
    {
        var minOrderQuantity     = _model.ProductService.GetArticlePropertyValue(package.Mlfb, "MinProposedOrderQuantity");
        var isMinOrderQuantity   = !minOrderQuantity.IsNull;
        var isPackageUnitPerPack = !priceQuantityUnit.IsNull && priceQuantityUnit.ToString() != PieceUnit;

        // When the minimum is missing or a price quantity unit other than piece is set, the item is
        // returned as is and no combined item is built.
        if (!isMinOrderQuantity || isPackageUnitPerPack)
        {
            return package;
        }

        var comparableItemsInOrderList        = orderItems.Where(item => item.Mlfb == package.Mlfb).ToList();
        var orderQuantityOfComparableItems    = comparableItemsInOrderList.Sum(item => item.OrderQuantity);
        var configuredQuantityOfComparableItems = comparableItemsInOrderList.Sum(item => item.ConfiguredQuantity);

        // Rounds away from zero to a multiple of the minimum. With minimum 5, a sum of 7 becomes
        // ceil(1.4)·5 = 10. When the configured sum is not positive, -7 becomes -(ceil(1.4)·5) =
        // -10.
        var newOrderQuantity = configuredQuantityOfComparableItems > 0
            ? (int)Math.Ceiling(orderQuantityOfComparableItems / minOrderQuantity.AsDouble()) * minOrderQuantity.AsInt()
            : -((int)Math.Ceiling(-orderQuantityOfComparableItems / minOrderQuantity.AsDouble()) * minOrderQuantity.AsInt());

        return new OrderListItem(package.Mlfb, comparableItemsInOrderList.First().Ean, orderQuantityOfComparableItems, configuredQuantityOfComparableItems, comparableItemsInOrderList.First().Uid)
        {
            MallOrderQuantity = newOrderQuantity,
            Container         = comparableItemsInOrderList.First().Container,
            Currency          = comparableItemsInOrderList.First().Currency,
            SingleUnitPrice   = comparableItemsInOrderList.First().SingleUnitPrice,
        };
    }

    /// <summary>
    /// Used for "PK" pricing. Here MallOrderQuantity is a number of packs, not pieces. Like the
    /// other overload, it needs at least one item with this Mlfb.
    /// </summary>
    private OrderListItem GetNewOrderItemForPackage(List<OrderListItem> orderItems, string packageMlfb, int packagingUnit)
    {
        var comparableItemsInOrderList        = orderItems.Where(item => item.Mlfb == packageMlfb).ToList();
        var orderQuantityOfComparableItems    = comparableItemsInOrderList.Sum(item => item.OrderQuantity);
        var configuredQuantityOfComparableItems = comparableItemsInOrderList.Sum(item => item.ConfiguredQuantity);

        // The decimal cast avoids integer division: 25 pieces with a packaging unit of 10 give
        // ceil(2.5) = 3 packs.
        var newOrderQuantity = (int)Math.Ceiling((decimal)orderQuantityOfComparableItems / packagingUnit);

        return new OrderListItem(packageMlfb, comparableItemsInOrderList.First().Ean, orderQuantityOfComparableItems, configuredQuantityOfComparableItems, comparableItemsInOrderList.First().Uid)
        {
            MallOrderQuantity = newOrderQuantity,
            Container         = comparableItemsInOrderList.First().Container,
            Currency          = comparableItemsInOrderList.First().Currency,
            SingleUnitPrice   = comparableItemsInOrderList.First().SingleUnitPrice,
        };
    }

    /// <summary>
    /// Returns an empty sequence when the user does not close the popup with OK. It also returns an
    /// empty sequence when PopupService is null, because the ?. call then gives a null result.
    /// </summary>
    public IEnumerable<OrderListItem> GetOptimizedOrderItems(IEnumerable<OrderListItem> orderItems)
    {
        OptimizeOrderListPopupViewModel popupViewModel = new OptimizeOrderListPopupViewModel(_model, orderItems, _graph);
        popupViewModel.Refresh();

        PopupResult popupResult = _model.PopupService?.ShowModal<OptimizeOrderListPopup>(popupViewModel);

        if (popupResult is not { ResultState: PopupCloseStates.OK })
        {
            return Enumerable.Empty<OrderListItem>();
        }

        // The result is taken before Reset is called on the view model.
        IEnumerable<OrderListItem> optimizedOrderItems = popupViewModel.OptimizedOrderItems;
        popupViewModel.Reset();

        return optimizedOrderItems;
    }

    /// <summary>
    /// Produces one merged item per entry in packages. "PK" pricing rounds to packs via
    /// PackagingUnit. Every other unit goes to the minimum-order rounding.
    /// </summary>
    private IEnumerable<OrderListItem> GetOptimizedPackages(List<OrderListItem> packages, List<OrderListItem> orderItems)
    {
        var optimizedPackages = new List<OrderListItem>();

        foreach (var package in packages)
        {
            var priceQuantityUnit = _model.ProductService.GetArticlePropertyValue(package.Mlfb, "PriceQuantityUnit");
            if (priceQuantityUnit.ToString() == "PK")
            {
                var packagingUnit = _model.ProductService.GetArticlePropertyValue(package.Mlfb, "PackagingUnit");
                optimizedPackages.Add(GetNewOrderItemForPackage(orderItems, package.Mlfb, packagingUnit.AsInt()));
            }
            else
            {
                optimizedPackages.Add(GetNewOrderItemForPackage(orderItems, package, priceQuantityUnit));
            }
        }

        return optimizedPackages;
    }

    private IEnumerable<OrderListItem> GetPackages(IEnumerable<OrderListItem> allItems)
    {
        // An article is a package when its PackagingUnit value is greater than 1 in Unit.Number.
        var mlfbIsPackage = new Predicate<string>(mlfb => _model.ProductService.GetArticlePropertyValue(mlfb, "PackagingUnit") > ValueWithUnitExtensions.As(1, Unit.Number));

        return allItems.Where(item => mlfbIsPackage(item.Mlfb));
    }

    /// <summary>
    /// Items whose Mlfb is not a package pass through unchanged and come first in the result.
    /// Packages are appended after them, one merged entry per package Mlfb found.
    /// </summary>
    public IEnumerable<OrderListItem> OptimizePackagesInOrderItems(IEnumerable<OrderListItem> orderListItems)
    {
        var orderItems = orderListItems.ToList();
        // Keeps one representative item per package Mlfb. The merge step sums all items with that
        // Mlfb again, so the choice of representative only affects which item is passed on.
        // Example: A(pkg)×3, B, A(pkg)×4 gives [B, merged A with 7].
        var packages   = GetPackages(orderItems).GroupBy(item => item.Mlfb).Select(group => group.First()).ToList();

        var optimizedOrderItems = new List<OrderListItem>();
        var packageMlfbs        = packages.Select(package => package.Mlfb).Distinct().ToList();

        var orderListItemsIgnoredInPackaging = orderItems.Where(item => !packageMlfbs.Contains(item.Mlfb)).ToList();

        optimizedOrderItems.AddRange(orderListItemsIgnoredInPackaging);
        optimizedOrderItems.AddRange(GetOptimizedPackages(packages, orderItems));

        return optimizedOrderItems;
    }

    /// <summary>
    /// Returns the item unchanged when it is neither a package nor has a minimum order quantity.
    /// Otherwise the item goes through the same merge as a list, where it is both the package and
    /// the only order item.
    /// </summary>
    public OrderListItem OptimizePackagesInSingleOrderItem(OrderListItem orderListItem)
    {
        var isNoPackage        = _model.ProductService.GetArticlePropertyValue(orderListItem.Mlfb, "PackagingUnit") <= ValueWithUnitExtensions.As(1, Unit.Number);
        var isMinOrderQuantity = !_model.ProductService.GetArticlePropertyValue(orderListItem.Mlfb, "MinProposedOrderQuantity").IsNull;

        if (isNoPackage && !isMinOrderQuantity)
        {
            return orderListItem;
        }

        List<OrderListItem> orderItem = [orderListItem];

        return GetOptimizedPackages(orderItem, orderItem).First();
    }
}
