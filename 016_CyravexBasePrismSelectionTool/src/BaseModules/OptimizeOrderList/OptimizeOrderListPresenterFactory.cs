/*
 * Builds the order list optimization presenter by creating the view model from the given solution
 * graph, product service and order items. Callers get it only as an IOptimizeOrderListPresenter,
 * so the internal view model type stays hidden.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList;

public class OptimizeOrderListPresenterFactory
{
    public static IOptimizeOrderListPresenter GetOrderListPresenter(ISolutionGraph solutionGraph, IProductService productService,
        IEnumerable<OrderListItem> orderItems)
    {
        return new OptimizeOrderListViewModel(solutionGraph, productService, orderItems);
    }
}
