// Missing type of this part, written from its callers (IecSldComponentCreator, PowerSupplyLoadSldComponentStrategy,
// the compact report diagram, 089's report object creator): the power-supply load symbol and its texts.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel
{
    /// <summary>
    /// A power supply drawn as the load of its feeder: icon, the texts beside it and, for a load that is not
    /// configured, a warning.
    /// </summary>
    public class PowerSupplyLoadBaseViewModel : SldComponentViewModel
    {
        private protected readonly ICpdElectricalLoad m_ElectricalLoad;
        private protected readonly ICpdService m_CpdService;
        private protected readonly CultureInfo m_CurrentCulture;
        protected LoadStatus m_LoadStatus;
        protected readonly bool m_IsFromReport;

        public UIElement LoadIcon { get; set; }

        public string LoadFeederName { get; set; }

        public IList<string> PropertiesToDisplay { get; } = new List<string>();

        public TextWrapping PropertiesTextWrapping { get; set; } = TextWrapping.NoWrap;

        public Thickness PropertyMargin { get; set; } = SldConstants.LoadPropertyMarginPowerSupply;

        public WarningViewModel WarningViewModel { get; set; }

        public Visibility IsPropertyVisible => m_LoadStatus == LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed;

        public Visibility IsErrorVisible => m_LoadStatus != LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed;

        public ICommand NavigateCommand => new DelegateCommand(() => m_CpdService?.Navigator?.Navigate(m_ElectricalLoad));

        protected PowerSupplyLoadBaseViewModel(ICpdElectricalLoad electricalLoad, ICpdService cpdService, string loadFeederName,
            bool isFromReport)
        {
            AutomationIdProperties = "PowerSupplyLoadProperties";
            AutomationIdSymbol = "PowerSupplyLoadView";
            Height = SldConstants.LoadViewHeight;
            Width = SldConstants.LoadWidth;
            PropertyDeviceConfigured = true;
            m_ElectricalLoad = electricalLoad;
            m_CpdService = cpdService;
            m_CurrentCulture = cpdService?.TextProvider?.GetCurrentCulture();
            m_IsFromReport = isFromReport;
            LoadFeederName = loadFeederName;
            m_LoadStatus = cpdService?.CpdDataProvider?.GetStatusForLoad(electricalLoad) ?? LoadStatus.NotConfigured;
        }

        /// <summary>
        /// The warning that replaces the load's data when it is not configured.
        /// </summary>
        private protected void AddWarning()
        {
            ITextProvider textProvider = m_CpdService?.TextProvider;
            WarningViewModel = new WarningViewModel(m_CpdService?.PopupService,
                textProvider?.GetCurrentCultureText("LoadWarningMessage"),
                textProvider?.GetCurrentCultureText("Warning"), m_IsFromReport);
        }
    }
}
