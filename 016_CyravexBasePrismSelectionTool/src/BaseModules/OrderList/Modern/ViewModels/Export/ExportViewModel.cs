/*
 * Backs the export popup, whose mode comes from the popup type string: "Documentation", "Mail", or
 * anything else for print export. The mode flags drive the header text and which options the view
 * may offer. Once a format is chosen, the export itself is handed to the shared export manager.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Export
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
    using static Cyravex.Business.GlobalConstants;
    using Cyravex.Logging;
    using Cyravex.Windows.Prism.Popup;
    using Microsoft.Practices.Prism.Commands;

    internal class ExportViewModel : BasePopupViewModel
    {
        #region Fields

        private readonly OrderListModernModel _model;
        private readonly OrderListExportManager _orderListExportManager;
        private readonly OrderListContentModel _orderListContentModel;
        private readonly string _popupType;

        #endregion Fields

        #region Constructor

        public ExportViewModel(OrderListModernModel model, string popupType, OrderListExportManager orderListExportManager, OrderListContentModel orderListContentModel)
        {
            _model = model;
            _popupType = popupType;
            _orderListExportManager = orderListExportManager;
            _orderListContentModel = orderListContentModel;
            ExportCommand = new DelegateCommand<string>(async format => await OnExportCommandExecute(format));
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Slot lists are offered only in documentation mode and only when the content model
        /// reports one.
        /// </summary>
        public bool CanUseSlotList => IsDocumentation && _orderListContentModel.HasSlotList();

        public DelegateCommand<string> ExportCommand { get; set; }

        public string HeaderText
        {
            get
            {
                return IsPrintExport ? _model.LocaleText.GetText("OrderList.Export.Header")
                    : IsDocumentation ? _model.LocaleText.GetText("OrderList.Documentation.Header")
                    : _model.LocaleText.GetText("OrderList.SendOrderMailCommand");
            }
        }

        public bool HideCax => !_model.EditionService.IsEghEdition && !IsPrintExport;

        public bool IsDocumentation => "Documentation" == _popupType;

        public bool IsMailExport => "Mail" == _popupType;

        /// <summary>
        /// Evaluated on every read by scanning all order items for a drive-train code and then
        /// checking membership; items without FullMlfb count as no drive train.
        /// </summary>
        public bool UserIsNotLoggedInAndOrderListContainsDriveTrains =>
            _model.GetOrderListItems().ToList().Where(item => item.FullMlfb?.IsDriveTrain ?? false).ToList().Any() &&
            !_model.CommercialService.IsMember();

        /// <summary>
        /// Print is the fallback, so a null or unknown popup type gives print mode.
        /// </summary>
        public bool IsPrintExport => !IsMailExport && !IsDocumentation;

        public bool IsPrintExportHierarchical => IsPrintExport && (_model.Grouping == "DeviceName" || _model.Grouping == "HierachicalGrouping");

        #endregion Properties

        #region Methods

        private async Task OnExportCommandExecute(string format)
        {
            // The popup closes with the chosen format as its result before the export starts.
            ClosePopup(PopupCloseStates.Finished, format);
            try
            {
                // A null format is passed on as an empty string.
                await _orderListExportManager.StartExport(format ?? string.Empty);
            }
            catch (Exception e)
            {
                // Failures are logged here because the command's async lambda has no caller that
                // could observe them.
                GLog.Error(this, e);
            }
        }

        #endregion Methods
    }
}
