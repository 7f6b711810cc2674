/*
 * Drives the order list module. The view model owns one OrderListModernModel for its whole life,
 * and on each Refresh it asks OrderListPresenterFactory for a fresh presenter built over that
 * model and the solution graph. While a presenter is active, the model's PrintingRequested event
 * is routed to a PDF export command. Reset detaches that handler, resets the presenter and clears
 * it, and Dispose just calls Reset. Each Refresh adds the handler that the following Reset
 * removes.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.OrderList.ViewModel
{
    public class MasterViewModel : ModuleViewModelBase
    {
        private readonly OrderListModernModel _orderListModel;
        private readonly ISolutionGraph _solutionGraph;
        private IOrderListModernPresenter _orderListPresenter;
        private readonly IPopupService _popupService;
        private readonly IExtendedExchangeOptionStatisticService _eeoStatisticService;
        private readonly IAppComponent _appComponent;
        private readonly IProductService _productService;
        public const string ApplicationModuleName = "OrderList";

        /// <summary>
        /// The order list model is created here, not on each refresh, so every presenter built
        /// later shares it and its dialog and popup services.
        /// </summary>
        public MasterViewModel(ISolutionGraph solutionGraph, IDialogService dialogService, IPopupService popupService, IExtendedExchangeOptionStatisticService eeoStatisticService, IAppComponent appComponent, IProductService productService) : base(ApplicationModuleName)
        {
            _solutionGraph = solutionGraph;
            _popupService = popupService;
            _eeoStatisticService = eeoStatisticService;
            _appComponent = appComponent;
            _productService = productService;

            _orderListModel = new OrderListModernModel(dialogService, popupService);
        }

        public IOrderListModernPresenter OrderListPresenter
        {
            get { return _orderListPresenter; }
            set
            {
                _orderListPresenter = value;
                // Raising the change lets bound views switch to the new presenter, or to none
                // after Reset sets it to null.
                RaisePropertyChanged(() => OrderListPresenter);
            }
        }

        public override void Dispose()
        {
            Reset();
        }

        /// <summary>
        /// Collects devices depth-first: a project's direct devices come before those of its
        /// sub-projects, which are found by recursing through GetProjects. For a project A with
        /// device d1 and sub-project B with device d2, the result is d1, d2.
        /// </summary>
        private IEnumerable<Device> GetDevicesFromProjects(IEnumerable<Project> projects)
        {
            var retList = new List<Device>();

            foreach (var project in projects)
            {
                var devices = _solutionGraph.GetDirectDevices(project, false);
                retList.AddRange(devices);

                var subProjects = _solutionGraph.GetProjects(project);
                retList.AddRange(GetDevicesFromProjects(subProjects));
            }

            return retList;
        }

        private void OnExportOrderAsPdf()
        {
            // Builds a new command on each print request, using the dialog service held by the
            // shared model.
            new PdfExportCommand(_orderListModel.DialogService, _popupService, _appComponent).Execute(null);
        }

        public override void Refresh()
        {
            OrderListPresenter = OrderListPresenterFactory.GetOrderListPresenter(_orderListModel, _solutionGraph, _popupService, _eeoStatisticService, _productService);
            _orderListModel.PrintingRequested += OnExportOrderAsPdf;
            OrderListPresenter.Refresh();
        }

        public override void Reset()
        {
            // With no presenter there is nothing to detach, so a Reset before any Refresh, or a
            // second Reset in a row, only sets the property to null.
            if (OrderListPresenter != null)
            {
                _orderListModel.PrintingRequested -= OnExportOrderAsPdf;
                OrderListPresenter.Reset();
            }
            OrderListPresenter = null;
        }
    }

}
