/*
 * Builds the order list screen from a header, a list and a footer view model, all sharing one
 * OrderListModernModel and solution graph. The constructor only stores the model, the graph and
 * the services. Each Refresh first refreshes the model, then builds and refreshes the three child
 * view models over it. Reset works in the opposite direction: it resets the children, then the
 * shared model, then the base class. The child view models exist only after Refresh, so Reset
 * needs a prior Refresh, and the three child properties return null before one.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Footer;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Header;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels
{
    internal class OrderListModernMasterViewModel : ViewModelBase, IOrderListModernPresenter
    {
        #region Fields

        private readonly OrderListModernModel _model;
        private readonly ISolutionGraph _graph;
        /// <summary>
        /// A new instance replaces this one on every Refresh, and the same holds for the header and
        /// list view models, so anything holding an old reference keeps the stale object.
        /// </summary>
        private FooterViewModel _footerViewModel;
        private HeaderViewModel _headerViewModel;
        private List.OrderListViewModel _orderListViewModel;
        private readonly IPopupService _popupService;
        private readonly IExtendedExchangeOptionStatisticService _eeoStatisticService;
        private readonly IProductService _productService;

        #endregion

        #region Constructors

        public OrderListModernMasterViewModel(OrderListModernModel model, ISolutionGraph graph, IPopupService popupService, IExtendedExchangeOptionStatisticService eeoStatisticService, IProductService productService)
        {
            _popupService = popupService;
            _eeoStatisticService = eeoStatisticService;
            _productService = productService;

            _model = model;
            _graph = graph;
        }

        #endregion

        #region Properties

        public FooterViewModel FooterViewModel
        {
            get
            {
                return _footerViewModel;
            }
        }

        public HeaderViewModel HeaderViewModel
        {
            get
            {
                return _headerViewModel;
            }
        }

        public OrderListModernModel OrderListModel
        {
            get
            {
                return _model;
            }
        }

        public List.OrderListViewModel OrderListViewModel
        {
            get
            {
                return _orderListViewModel;
            }
        }

        #endregion

        #region Methods

        public override void Refresh()
        {
            base.Refresh();

            // The model refreshes first because each child is constructed over it and refreshed
            // straight after.
            _model.Refresh();

            _headerViewModel = new HeaderViewModel(_model, _graph, _productService);
            _headerViewModel.Refresh();

            _orderListViewModel = new List.OrderListViewModel(_model, _graph, _popupService);
            _orderListViewModel.Refresh();

            _footerViewModel = new FooterViewModel(_model, _graph, _eeoStatisticService, _productService);
            _footerViewModel.Refresh();
        }

        public override void Reset()
        {
            _orderListViewModel.Reset();
            _headerViewModel.Reset();
            _footerViewModel.Reset();
            // The shared model is reset only after every child that reads it has been reset.
            _model.Reset();

            base.Reset();
        }

        #endregion
    }
}
