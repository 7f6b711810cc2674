/*
 * Drives the order list optimization view. Refresh asks the ten-pack helper for possible
 * optimizations against the solution graph and wraps each one in an item view model, which the
 * user can then check or uncheck. ExecuteSelectedOptimizations hands those items back to the
 * helper together with the original order items and stores the result on the model as
 * OptimizedOrderItems. Reset drops the item list and clears that stored result. The model holds
 * the graph and services that the helper calls need.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.ViewModels;

internal class OptimizeOrderListViewModel : ViewModelBase, IOptimizeOrderListPresenter
{
	private readonly OptimizeOrderListModel _optimizeOrderListModel;
	private readonly IEnumerable<OrderListItem> _orderItems;
	private ObservableCollection<OptimizeOrderListItemViewModel> optimizations;

	public OptimizeOrderListViewModel(ISolutionGraph solutionGraph, IProductService productService, IEnumerable<OrderListItem> orderItems)
	{
		_orderItems = orderItems;
		// The locale and commercial services come from the service locator, while the product
		// service is passed in and shared by this view model and the model.
		var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
		var commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
		ProductService = productService;
		_optimizeOrderListModel = new OptimizeOrderListModel(commercialService, localeAppComponent, productService, solutionGraph);
	}

	/// <summary>
	/// Created lazily, so after Reset nulls the field the next read yields a new, empty collection.
	/// </summary>
	public ObservableCollection<OptimizeOrderListItemViewModel> Optimizations => optimizations ?? (optimizations = new ObservableCollection<OptimizeOrderListItemViewModel>());

	/// <summary>
	/// The order items that currently exists after the optimization is executed.
	/// </summary>
	public IList<OrderListItem> OptimizedOrderItems => _optimizeOrderListModel.OptimizedOrderItems;

	public IProductService ProductService { get; }

	private void DefinePossibleOptimizations()
	{
		var optimizations = TenPackOptimizationHelper.GetTenPackOptimization(_optimizeOrderListModel.SolutionGraph,
			_optimizeOrderListModel.ProductService);


		optimizations
			.ForEach(m => this.Optimizations.Add(
				new OptimizeOrderListItemViewModel(m, _optimizeOrderListModel.LocaleAppComponent,
					_optimizeOrderListModel.ProductService)));
	}

	/// <summary>
	/// Executes the optimizations.
	/// </summary>
	public void ExecuteSelectedOptimizations()
	{
		// Every item is passed to the helper, checked or not, each carrying its ShouldOptimize
		// flag. Select is deferred, so the items are read only when the helper enumerates them.
		var optimizations = this.Optimizations.Select(optimizationVm => optimizationVm.OptimizationItem);

		_optimizeOrderListModel.OptimizedOrderItems =
			TenPackOptimizationHelper.ApplyOptimizationToOrderItems(optimizations, _orderItems,
				ProductService);
	}

	public override void Refresh()
	{
		base.Refresh();
		this.DefinePossibleOptimizations();
	}

	public override void Reset()
	{
		optimizations = null;
		OptimizedOrderItems.Clear();
		base.Reset();
	}
}
