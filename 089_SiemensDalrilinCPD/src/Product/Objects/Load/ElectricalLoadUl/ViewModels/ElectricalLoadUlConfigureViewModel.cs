/*
 * View model for the UL electrical load configuration page. The constructor reads the load, its
 * parent infeed and the associated feeder while saving is suppressed. It then builds a
 * load-type-specific configurator and makes it the ActiveConfigurator. That configurator's
 * LoadTypeChanged event swaps in a new configurator. Its PropertyChanged event re-evaluates
 * whether navigation to the feeder is allowed. Update repeats the reads and rebuilds the
 * configurator. Each replaced configurator is disposed only after the new one is in place.
 * Commands navigate to the associated feeder or infeed, and dispose tears down the active
 * configurator and the saving disabler.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.ViewModels
{
    /// <summary>
    /// Implementation of <see cref="IElectricalLoadConfigureViewModel"/>. Provides logic to
    /// dynamically configure the electrical load.
    /// </summary>
    public class ElectricalLoadUlConfigureViewModel : ElectricalLoadConfigureViewModelBase
    {
        readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
        readonly ILoadDataProviderUl m_LoadDataProvider;
        readonly IInfeedUlHelper m_InfeedHelper;
        readonly ICpdService m_CpdService;
        /// <summary>
        /// Not readonly: ReadFeeder replaces it whenever the feeder may have changed.
        /// </summary>
        IFeederUl m_Feeder;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device">IReadOnlyDevice</param>
        /// <param name="services">ICpdServiceContainer</param>
        /// <param name="mainCircuitEnvironmentUl">ICpdMainCircuitEnvironmentUl</param>
        /// <param name="loadDataProvider">ILoadDataProviderUl</param>
        /// <param name="infeedHelper">IInfeedUlHelper</param>
        /// <param name="cpdService">ICpdService</param>
        /// <param name="saveCommand">IParamterizedCpdPluginCommand</param>
        /// <param name="graphHelper">IGraphHelper</param>
        public ElectricalLoadUlConfigureViewModel(IReadOnlyDevice device, ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, ILoadDataProviderUl loadDataProvider, IInfeedUlHelper infeedHelper, ICpdService cpdService,IParamterizedCpdPluginCommand saveCommand, CommonInterfaces.IGraphHelper graphHelper) : base(device, services, saveCommand, graphHelper)
        {
            // Only services is asserted; the other dependencies are stored as given.
            ArgumentValidator.AssertNotNull(() => services);
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
            m_LoadDataProvider = loadDataProvider;
            m_InfeedHelper = infeedHelper;
            m_CpdService = cpdService;

            // Saving stays disabled for the whole using block and is restored when the scope is
            // disposed.
            using (m_SavingDisabler.DisableScope())
            {
                ReadLoadUl();
                ReadFeeder();
            }

            // Must follow the reads, because the configurators are built from ElectricalLoadUl,
            // Infeed and Device.
            SetActiveCongigurator(ElectricalLoadUl.LoadType);

        }

        /// <summary>
        /// A handler to update the active configurator if the LoadType has changed inside the ActiveConfigurator
        /// </summary>
        private void OnActiveConfiguratorLoadTypeChanged(object sender, LoadTypeChangedEventArgs e)
        {
            // The old configurator is kept so it can be disposed only after its replacement exists
            // and has been told about the change.
            var oldConfigurator = ActiveConfigurator;
            SetActiveCongigurator(e.NewLoadType);

            // The new configurator gets the old and new load type together with the graph the
            // change came from.
            ActiveConfigurator?.OnElectricalLoadTypeWasChangedExternal(e.OldLoadType, e.NewLoadType,e.Graph);
            oldConfigurator?.Dispose();

            ReadFeeder(); //if load changed, a new feeder was created and the old one deleted
        }

        /// <summary>
        /// This method is supposed to set the configurator for the active configuration
        /// </summary>
        private void SetActiveCongigurator(CpdElectricalLoadType electricalLoadType)
        {
            // Unsubscribing first stops a replaced configurator's events from reaching this view
            // model.
            if (ActiveConfigurator != null)
            {
                ActiveConfigurator.LoadTypeChanged -= OnActiveConfiguratorLoadTypeChanged;
                ActiveConfigurator.PropertyChanged -= OnActiveConfiguratorPropertyChanged;
            }

            // Only the three listed load types have a configurator; any other type yields null,
            // which clears ActiveConfigurator.
            ILoadConfigViewModel config = electricalLoadType switch
            {
                CpdElectricalLoadType.MotorDirectlySwitched => new DirectOnlineLoadUlConfigViewModel(ElectricalLoadUl, Device, m_Services, m_CpdService, SaveCommand, m_LoadDataProvider, m_CpdService.DisclaimerService, m_CpdService.FeatureService),
                CpdElectricalLoadType.UserDefinedLoad => new UserDefinedLoadConfigureUlViewModel(m_Services, Infeed, ElectricalLoadUl, SaveCommand, Device, m_InfeedHelper, m_LoadDataProvider, m_CpdService),
                CpdElectricalLoadType.MotorSoftStarted => new SoftStarterLoadUlConfigureViewModel(m_Services, ElectricalLoadUl, SaveCommand, Device, m_InfeedHelper, m_LoadDataProvider, m_CpdService,NavigateToAssociatedFeederCommand),
                _ => null,
            };
            if (config != null)
            {
                // Initialized before the handlers are attached.
                config.Initialize();
                config.LoadTypeChanged += OnActiveConfiguratorLoadTypeChanged;
                config.PropertyChanged += OnActiveConfiguratorPropertyChanged;
            }
            // Assigned even when null, so an unsupported load type leaves no active configurator.
            ActiveConfigurator = config;
        }

        /// <summary>
        /// Any property change in the active configurator re-evaluates whether the
        /// navigate-to-feeder command can run.
        /// </summary>
        private void OnActiveConfiguratorPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ((DelegateCommand<object>)m_NavigateToAssociatedFeederCommand)?.RaiseCanExecuteChanged(); ;
        }

        /// <summary>
        /// Design settings values from infeed which read only for user which are used in design settings user control
        /// </summary>
        
        public IUlElectricalNetProperties NetProperties { get; set; }

        /// <summary>
        /// Network frequency : only for display
        /// </summary>
        public string Frequency => NetProperties.Frequency.AsDisplayValue(CurrentCulture, false);

        /// <summary>
        /// Infeed
        /// </summary>
        public InfeedUlModel Infeed { get; set; }

        /// <summary>
        /// Load UL
        /// </summary>
        public ElectricalLoadUlModel ElectricalLoadUl { get; set; }

        /// <summary>
        /// Infeed name
        /// </summary>
        public string AssociatedInfeed => (Infeed as InfeedBaseModel)?.GroupName;

        /// <summary>
        /// View model for the user defined load
        /// </summary>
        public UserDefinedLoadConfigureUlViewModel UserDefinedLoad { get; set; }

        /// <summary>
        /// Updates the view model
        /// </summary>
        public override void Update()
        {
            // Applies the same reads as the constructor under suppressed saving, then swaps the
            // configurator, disposing the old one last.
            using (m_SavingDisabler.DisableScope())
            {
                ReadLoadUl();
                ReadFeeder();

                var oldConfigurator = ActiveConfigurator;
                SetActiveCongigurator(ElectricalLoadUl.LoadType);
                oldConfigurator?.Dispose();

                Refresh();
            }
            ((DelegateCommand<object>)m_NavigateToAssociatedFeederCommand)?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// works to toggled help
        /// </summary>
        protected override void OnShowHelpToggled(bool newValue)
        {
            // Only configurators that are ConfigPageViewModel receive the help flag.
            if (ActiveConfigurator is ConfigPageViewModel configConfigure) configConfigure.ShowHelp = newValue;
        }

        /// <summary>
        /// Navigate to the associated feeder
        /// </summary>
        protected override void NavigateToAssociatedFeeder()
        {
            // With no services, platform or navigation service this does nothing; a null m_Feeder
            // is passed as is.
            m_Services?.Platform?.NavigationService?.Navigate(m_Feeder);
        }

        /// <summary>
        /// Navigate to the associated infeed
        /// </summary>
        protected override void NavigateToInfeed()
        {
            m_Services?.Platform?.NavigationService?.Navigate(Infeed);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The active configurator and the saving disabler are released only on explicit
            // disposal.
            if (disposing)
            {
                ActiveConfigurator?.Dispose();
                m_SavingDisabler.Dispose();
            }

            base.Dispose(disposing);
        }
        
        protected override bool CanNavigateToAssociatedFeeder() 
        {
            // For a soft-starter configurator, navigation requires that this view model has no
            // errors. It also requires that none of the four simulation configurations (motor,
            // mechanical load, application parameters, additional functions) has errors.
            if(ActiveConfigurator is SoftStarterLoadUlConfigureViewModel softStarterConfigurator && ActiveConfigurator is ValidatableViewModelBase)
            {
                bool softStarterModelErrors = softStarterConfigurator.SoftStarterLoadSimulation.MotorConfiguration.HasErrors ||
                                              softStarterConfigurator.SoftStarterLoadSimulation.MechanicalLoadConfiguration.HasErrors ||
                                              softStarterConfigurator.SoftStarterLoadSimulation.ApplicationParameterConfiguration.HasErrors ||
                                              softStarterConfigurator.SoftStarterLoadSimulation.AdditionalFunctionsConfiguration.HasErrors;

                return !HasErrors && !softStarterModelErrors;
            }
        
            // Other configurators use the base rule.
            return base.CanNavigateToAssociatedFeeder();
        }

        /// <summary>
        /// Read and update the provided data
        /// </summary>
        private void ReadLoadUl()
        {
            // Takes the first ElectricalLoadUlModel among the group's loads. A missing
            // CableOutside is replaced with a new empty model so later code can rely on it.
            ElectricalLoadUl = m_MainCircuitEnvironmentUl.GetElectricalLoads(m_LoadFeederGroup).OfType<ElectricalLoadUlModel>().FirstOrDefault();
            ElectricalLoadUl.CableOutside = ElectricalLoadUl.CableOutside ?? new UlCablePropertiesModel();

            Infeed = m_InfeedHelper.GetInfeedParent(m_LoadFeederGroup);
            NetProperties = Infeed.InfeedSettings.ElectricalNet;
            // IkMax is converted to kiloamperes for display; a missing value gives null.
            ShortCircuitCurrent = Infeed?.InfeedSettings.IkMax?.AsUnit(Unit.KiloAmpere).AsDisplayValue(CurrentCulture, false);
            // Uses the feeder read earlier; both callers run ReadFeeder immediately afterwards,
            // which overwrites this name.
            AssociatedFeederDisplayName = m_Feeder?.DisplayName;
        }

        /// <summary>
        /// Update the associated feeder data
        /// </summary>
        private void ReadFeeder()
        {
            // Takes the first feeder of the device's group; with none, m_Feeder and the display
            // name become null.
            m_Feeder = m_MainCircuitEnvironmentUl.GetFeeders(Device.GetGroup()).FirstOrDefault();
            AssociatedFeederDisplayName = m_Feeder?.DisplayName;
        }
    }
}
