/*
 * Backs the order list header. It offers three grouping modes, builds one selectable entry per
 * configuration option in the solution graph, forwards expand or collapse requests as messenger
 * messages, and opens the selector and manufacturer selector popups. The chosen grouping is not
 * stored here; it is read from and written to the order list model. After either selector opens, a
 * missing grouping falls back to the first mode.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Header
{
    using System;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.DesignPatterns;
    using Cyravex.Logging;
    using Cyravex.ServiceLocation;
    using Cyravex.Windows.Prism;

    internal class HeaderViewModel : ViewModelBase
    {
        #region Fields

        private readonly ISolutionGraph _graph;
        private readonly OrderListModernModel _orderListModel;

        private readonly IProductService _productService;

        #endregion Fields

        #region Constructor

        public HeaderViewModel(OrderListModernModel orderListModel, ISolutionGraph graph, IProductService productService)
        {
            _orderListModel = orderListModel;
            _graph = graph;
            _productService = productService;
            OpenSelector = new DelegateCommand(OnOpenSelectorExecute);
            OpenManufacturerSelector = new DelegateCommand(OnOpenManufacturerSelectorExecute);
            ExpandCollapse = new DelegateCommand<ExpandState?>(OnExpandCollapse);
            // Order matters here: the first entry, "DeviceName", is the fallback used after
            // opening a selector.
            Groupings =
            [
                "DeviceName",
                "SummarizedGrouping",
                "HierachicalGrouping"
            ];

            var configurationOptions = ConfigurationOptionHelper.GetConfigurationOptions(_graph);
            // Each entry starts with the option's own Selected state; the initializer sets
            // RelatedConfigurationOption, which Name and the IsSelected setter read.
            ConfigurationOptions = new ObservableCollection<ConfigurationOption>(configurationOptions.Select(option => new ConfigurationOption(orderListModel, option.Selected)
            {
                RelatedConfigurationOption = option
            }));
        }

        #endregion Constructor

        #region Properties

        public DelegateCommand<ExpandState?> ExpandCollapse { get; set; }

        public ObservableCollection<string> Groupings { get; }

        public ObservableCollection<ConfigurationOption> ConfigurationOptions { get; }

        public bool IsOptionHandlingEnabled => _orderListModel.IsConfigurationOptionActive;

        /// <summary>
        /// Computed from the graph and manufacturer info on every read.
        /// </summary>
        public bool HasThirdPartyManufacturer => ManufacturerSelectionHelper.HasThirdPartyManufacturer(_graph, _orderListModel.ManufacturerInfoService);

        public DelegateCommand OpenSelector { get; set; }

        public DelegateCommand OpenManufacturerSelector { get; set; }

        public string SelectedGrouping
        {
            get => _orderListModel.Grouping;
            set
            {
                // Equal values return early, so the model is not set and no change is raised.
                if (_orderListModel.Grouping == value)
                {
                    return;
                }

                _orderListModel.Grouping = value;
                RaisePropertyChanged(nameof(SelectedGrouping));
            }
        }

        #endregion Properties

        #region Methods

        private void OnExpandCollapse(ExpandState? state)
        {
            // Only the two real states publish a ChangeExpandStateMessage; null or any other value
            // throws ArgumentOutOfRangeException.
            switch (state)
            {
                case ExpandState.Collapsed:
                case ExpandState.Expanded:
                    _orderListModel.Messenger.Publish(new ChangeExpandStateMessage(this, state.Value));
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, $"Invalid value of expander state (VALUE: {state})");
            }
        }

        private void OnOpenSelectorExecute()
        {
            var selectorViewModel = new SelectorViewModel(_orderListModel, _graph, _productService);
            _orderListModel.PopupService?.ShowModal<SelectorView>(selectorViewModel);

            // A null grouping is replaced by "DeviceName" through the SelectedGrouping setter, so
            // the model is updated and a change is raised.
            SelectedGrouping ??= Groupings.FirstOrDefault();
        }

        private void OnOpenManufacturerSelectorExecute()
        {
            var manufacturerSelectorViewModel = new ManufacturerSelectorViewModel(_orderListModel, _graph, _productService);
            _orderListModel.PopupService.Show<ManufacturerSelectorView>(manufacturerSelectorViewModel);

            // Same fallback as after the selector popup.
            SelectedGrouping ??= Groupings.FirstOrDefault();
        }

        #endregion Methods
    }
}
