/*
 * Backs the foreign-product export dialog. Construction creates the commands and formats the
 * message text once from a localized template and three GSD file values from the product service.
 * Two link commands open fixed web addresses through ProcessHelper, logging any failure as a
 * warning. A flag from the caller decides whether those links are visible. The close command
 * records a statistics event and sets CloseSignal, whose change notification the owning module
 * uses to dispose this model and leave the dialog.
 */
using System;
using Cyravex.Base.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Messaging;
using Cyravex.Base;
using Cyravex.Base.Text;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Logging;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.ViewModel
{
    public class HwConfigExportForeignProductViewModel : ModuleViewModelBase
    {
        /// <summary>
        /// Matched by the module against incoming states and passed to the base class as this view
        /// model's module name.
        /// </summary>
        public const string ApplikationModuleName = "HwConfigExportForeignProduct";

        /// <summary>
        /// Property name raised whenever CloseSignal is set; the module compares notifications
        /// against this constant.
        /// </summary>
        public const string CloseSignalChanged = "CloseSignal";
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IStatisticsService _statisticsService;
        private bool _closeSignal;

        /// <summary>
        /// Read by LinkVisibility, which raises no change notification of its own.
        /// </summary>
        public bool HasForeignProduct { get; set; }
        /// <summary>
        /// Filled only by SetData during construction and raises no change notification.
        /// </summary>
        public string Message { get; set; }

        public HwConfigExportForeignProductViewModel(IProductService productService, ITextAppComponent textAppComponent, IStatisticsService statisticsService, bool hasForeignProduct) 
            : base(ApplikationModuleName, null, null)
        {
            HasForeignProduct = hasForeignProduct;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _statisticsService = statisticsService;
            // Commands are created in the constructor so they exist before any binding reads them.
            CreateCommands();
            SetData();
        }
        public DelegateCommand ButtonCloseCommand
        {
            get; private set;
        }

        public bool CloseSignal
        {
            get
            {
                return _closeSignal;
            }
            set
            {
                // Raises the notification on every set, even with an unchanged value, and each
                // notification triggers the module's close handling.
                _closeSignal = value;
                RaisePropertyChanged(CloseSignalChanged);
            }
        }

        private void CreateCommands()
        {
            LinkClickCommandCanOpen = new DelegateCommand(OnLinkClickCommandCanOpen);
            LinkClickCommandDrive = new DelegateCommand(OnLinkClickCommandDrive);
            ButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
        }

        public const string UrlCanOpen = "http://www.anybus.com/products/1sicanopen.shtml";
        public const string UrlDrive = "http://www.phytron.de/antrieb/";

        private void OnLinkClickCommandCanOpen()
        {
            // Failures to start the link are logged and swallowed so a bad link cannot break the
            // dialog.
            try
            {
                ProcessHelper.StartProcess(new System.Diagnostics.ProcessStartInfo(UrlCanOpen));
            }
            catch (Exception ex)
            {
                GLog.Warning(this, ex);
            }
        }
        private void OnLinkClickCommandDrive()
        {
            try
            {
                ProcessHelper.StartProcess(new System.Diagnostics.ProcessStartInfo(UrlDrive));
            }
            catch (Exception ex)
            {
                GLog.Warning(this, ex);                
            }
        }

        public DelegateCommand LinkClickCommandCanOpen
        {
            get;
            set;
        }
        public DelegateCommand LinkClickCommandDrive
        {
            get;
            set;
        }

        public override void Dispose()
        {
            // Releases only the three commands; the services, Message and HasForeignProduct stay
            // set.
            ButtonCloseCommand = null;
            LinkClickCommandCanOpen = null;
            LinkClickCommandDrive = null;
        }

        private void OnButtonCloseCommandExecute()
        {
            // RecordAsync is not awaited, so the close signal follows at once without waiting for
            // the statistics call.
            _statisticsService.RecordAsync(StatisticsEventIds.ExportToEngineeringSystemRejected);
            CloseSignal = true;
        }

        private void SetData()
        {
            // The template receives three arguments, the GSD results for the ET200_SP, ET200_AL
            // and ET200_MP keys, as {0}, {1} and {2}. A placeholder index above 2 would make
            // string.Format throw FormatException.
            Message = string.Format(_textAppComponent.GetText("HwConfig.ExportMessage.Text"),
                _productService.GetGsdFile("ET200_SP", false),
                _productService.GetGsdFile("ET200_AL", false),
                _productService.GetGsdFile("ET200_MP", false));
        }

        public Visibility LinkVisibility
        {
            get
            {
                // Without a foreign product the links are collapsed and take no layout space;
                // otherwise they are visible.
                if (!HasForeignProduct)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

    }
}
