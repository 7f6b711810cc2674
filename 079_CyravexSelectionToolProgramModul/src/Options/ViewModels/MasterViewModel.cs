/*
 * Holds the options dialog's tab list and the selected tab. Refresh rebuilds the tabs and
 * subscribes to the commercial service's mall connection event, which rebuilds them again on
 * change. Reset removes that subscription and disposes and clears the tabs, so the two calls must
 * be paired. Which tabs appear depends on mall access and on whether updates are switched off.
 * Assigning a tab through SelectedOptionTab refreshes it.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels
{
    using Cyravex.Business.SelectionTool.Services;
    using Core;
    using Details;
      using Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
    using Cyravex.Collections;
    using Windows.Prism.Popup;
    using System.Collections.ObjectModel;
    using System.Linq;

    internal class MasterViewModel : Base.Windows.Prism.ModuleViewModelBase
    {
        /// <summary>
        /// Passed to the base class; it is the same text as the module key in OptionsModule.
        /// </summary>
        public const string ApplikationModuleName = "Options";

        private OptionsTabItemViewModel _selectedOptionTab;
        private readonly IUpdateProcessMonitoring _updateProcessMonitoring;
        private readonly AboutLicenseServiceWrapper _serviceWrapper;
        private readonly IPopupService _popupService;
        private readonly Base.SelectionTool.Settings.IAppSettings _appSettings;

        public MasterViewModel(IUpdateProcessMonitoring monitoring, AboutLicenseServiceWrapper serviceWrapper, IPopupService popupService)
            : base(ApplikationModuleName)
        {
            _appSettings = serviceWrapper.AppSettings;
            _updateProcessMonitoring = monitoring;
            _serviceWrapper = serviceWrapper;
            _popupService = popupService;
        }

        public ObservableCollection<OptionsTabItemViewModel> OptionTabs { get; } = new ObservableCollection<OptionsTabItemViewModel>();

        /// <summary>
        /// Rebuilds the whole list, so the price tab appears or disappears as mall access changes,
        /// and the selection falls back to the first tab.
        /// </summary>
        private void CommercialService_MallConnectionChanged()
        {
            InitOptionTabs();
        }

        public OptionsTabItemViewModel SelectedOptionTab
        {
            get
            {
                return _selectedOptionTab;
            }

            set
            {
                // Each assignment refreshes the tab, even when the same tab is selected again;
                // null is accepted.
                _selectedOptionTab = value;

                _selectedOptionTab?.Refresh();

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// For example "tabcontrol_Settings.Headers.General"; with no selection it is just
        /// "tabcontrol_".
        /// </summary>
        public string SelectedOptionTabAutomationId => "tabcontrol_" + SelectedOptionTab?.Header;

        private void InitOptionTabs()
        {
            OptionTabs.Clear();

            // The order is General, then Prices if the mall is reachable, then Tutorials,
            // Informations, Update unless it is switched off, and Feedback. With no mall access
            // and updates off that gives four tabs, so First below never throws.
            OptionTabs.Add(new GeneralViewModel(_popupService, "Settings.Headers.General"));

            if (_serviceWrapper.CommercialService.HasMallAccess())
            {
                OptionTabs.Add(new PriceSettingsViewModel("Settings.Headers.PriceSettings"));
            }

            OptionTabs.Add(new FaqsViewModel("Settings.Headers.Tutorials"));
            OptionTabs.Add(new InformationsViewModel("Settings.Headers.Informations", _serviceWrapper));

            if (!_appSettings.UpdateSwitchedOff)
            {
                OptionTabs.Add(new UpdatesViewModel("Settings.Headers.Update", _updateProcessMonitoring));
            }
            OptionTabs.Add(new FeedbackViewModel("Settings.Headers.Feedback"));

            // Going through the setter refreshes the first tab and raises the change notification.
            SelectedOptionTab = OptionTabs.First();
        }

        public override void Refresh()
        {
            base.Refresh();
            InitOptionTabs();
            // Subscribed after the tabs exist; Reset removes this handler.
            _serviceWrapper.CommercialService.MallConnectionChanged += CommercialService_MallConnectionChanged;
        }

        public override void Reset()
        {
            // Unhooked first so a connection change during teardown does not rebuild the tabs.
            _serviceWrapper.CommercialService.MallConnectionChanged -= CommercialService_MallConnectionChanged;
            base.Reset();
            
            OptionTabs.ForEach(optionTab => optionTab.Dispose());
            OptionTabs.Clear();
            // Writing the field bypasses the setter, so no refresh or notification is triggered.
            _selectedOptionTab = null;
        }

        public void SelectTab(string subModuleName)
        {
            // Matched by header key; no match leaves the current selection unchanged.
            var tab = OptionTabs.FirstOrDefault(t => t.Header == subModuleName);
            if (tab != null)
            {
                SelectedOptionTab = tab;
            }
        }
    }
}
