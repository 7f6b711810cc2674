/*
 * The view model behind the modal dialog that exports the topology. It shows one editable name row
 * per axis and an option to include module article numbers, and it forwards every edit to the
 * export settings controller. ShowModal builds the view model, initializes it (subscribe,
 * initialize the controller, load the rows, read the option), shows it through the popup service
 * and then deinitializes it. When the controller reports changed settings, the existing rows
 * refresh their validity in place and the OK command re-evaluates, so OK stays disabled while any
 * name is invalid. OK stores the names and then exports; Cancel or Close only deinitializes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
 
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.UI.Frontend.CreateMyConfig.ViewModels
{
    public class CmcExportSettingsDialogViewModel : BindableBase, IViewModel
    {
        #region Fields

        private bool _includeModuleArticleNumbers;

        #endregion

        #region Properties

        public ObservableCollection<CmcTopologyNameUiItem> AxisItemList { get; } = new ObservableCollection<CmcTopologyNameUiItem>();

        public ICommand ResetTopologyNames { get; }

        public ICmcExportSettingsController Controller { get; }

        public ISizerGlobalization Globalization { get; }

        public DelegateCommand DialogOkCommand { get; }

        public DelegateCommand DialogCancelCommand { get; }

        /// <summary>
        /// This is true when the list is empty, because zero invalid rows are counted.
        /// </summary>
        public bool AllTopologyNamesAreValid
        {
            get
            {
                return AxisItemList.Count(x => x.NameIsValid == false) == 0;
            }
        }

        public bool IncludeModuleArticleNumbers
        {
            get { return _includeModuleArticleNumbers; }
            set
            {
                // SetProperty returns true only on a real change, so the controller hears only
                // actual changes. This includes the value read back from the controller in
                // Initialize, whenever it differs from the current field.
                if (SetProperty(ref _includeModuleArticleNumbers, value))
                {
                    Controller.SetIncludeModuleArticleNumbers(value);
                }
            }
        }

        #endregion

        #region Constructor

        public CmcExportSettingsDialogViewModel(ICmcExportSettingsController controller, ISizerGlobalization globalization)
        {
            Controller = controller;
            Globalization = globalization;
            ResetTopologyNames = new DelegateCommand(OnResetTopologyNames, CanResetTopologyNames);
            DialogOkCommand = new DelegateCommand(OnDialogOkExecute, OnDialogOkCanExecute);
            DialogCancelCommand = new DelegateCommand(OnDialogCancelExecute, OnDialogCancelCanExecute);
        }

        #endregion

        #region Implementation

        private bool CanResetTopologyNames()
        {
            return true;
        }

        private void OnResetTopologyNames()
        {
            // The rows are rebuilt after the reset, because the names and validity of every axis
            // may have changed.
            Controller.ResetTopologyNames();
            GetAxisItems();
        }
        #endregion

        public void Initialize()
        {
            Controller.ExportSettingsChanged += OnExportSettingsChanged;
            Controller.Initialize();
            GetAxisItems();
            IncludeModuleArticleNumbers = Controller.GetIncludeModuleArticleNumbers();
        }

        public void Deinitialize()
        {
            // The controller is deinitialized before the handler is detached, so settings changes
            // raised during its teardown still reach this view model.
            Controller.Deinitialize();
            Controller.ExportSettingsChanged -= OnExportSettingsChanged;
        }

        private void OnExportSettingsChanged(object sender, EventArgs e)
        {
            foreach (var item in Controller.GetTopologyNameItems())
            {
                // Existing rows are updated in place by AxisId instead of being rebuilt. Every
                // axis returned must already have a row, because First throws when none matches.
                AxisItemList.First(x => x.AxisId == item.AxisNameInfo.AxisId).Update(item);
            }

            IncludeModuleArticleNumbers = Controller.GetIncludeModuleArticleNumbers();

            // Validity may have changed, so WPF is told to query OK's CanExecute again.
            DialogOkCommand.RaiseCanExecuteChanged();
        }

        private void GetAxisItems()
        {
            // The rows are rebuilt in the controller's order, with zero-based indexes; for
            // example, three items get indexes 0, 1 and 2.
            var items = Controller.GetTopologyNameItems();

            AxisItemList.Clear();
            var index = 0;
            foreach (var item in items)
            {
                AxisItemList.Add(new CmcTopologyNameUiItem(item, Globalization, Controller, index++));
            }
        }

        public static void ShowModal(ICmcExportSettingsController settingsController, ISizerPluginPopUpService popUpService, ISizerGlobalization globalization)
        {
            // The order is construct, Initialize, show, then Deinitialize once
            // popUpService.ShowModal returns.
            var viewModel = new CmcExportSettingsDialogViewModel(settingsController, globalization);
            viewModel.Initialize();

            var popupDefinition = viewModel.GetPopupDefinition();
            popUpService.ShowModal(popupDefinition);

            viewModel.Deinitialize();
        }

        private SizerPopupDefinition GetPopupDefinition()
        {
            // The header Close button uses the cancel command, so closing the dialog behaves
            // exactly like Cancel.
            var popup = new SizerPopupDefinition
            {
                Content = this,
                TitleTextId = "Sizer_ID_CmcExport_CreateMyConfigTopoExport",
                OkCommand = DialogOkCommand,
                CancelCommand = DialogCancelCommand,
                CloseCommand = DialogCancelCommand,
                Buttons = SizerPopupFooterButtons.OkCancel,
                Size = SizerPopUpSize.Default,
                DefaultButton = SizerPopupFooterButton.Ok,
                HeaderButtons = SizerPopupHeaderButtons.Close,
            };

            return popup;
        }

        private bool OnDialogCancelCanExecute()
        {
            return true;
        }

        private void OnDialogCancelExecute()
        {
            Deinitialize();
        }

        private bool OnDialogOkCanExecute()
        {
            return AllTopologyNamesAreValid;
        }

        private void OnDialogOkExecute()
        {
            // The names are stored before the export runs, so the export uses the names as edited.
            Controller.StoreTopologyNames();
            Controller.ExportTopology();
        }
    }
}
