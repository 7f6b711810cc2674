/*
 * Hosts the configuration page of one IEC electrical load and swaps in a type-specific
 * configurator for the load's current type. Construction and Update read the load, its infeed and
 * its feeder from the main-circuit environment with saving suppressed, and then pick the
 * configurator through SetActiveConfigurator. The host listens to the active configurator's
 * load-type, property and error events. A load-type change replaces the configurator, and property
 * or error changes re-evaluate whether navigation to the feeder is allowed. Each configurator that
 * is replaced is unsubscribed and then disposed after its successor is in place.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.PowerSocketLoad.ViewModels;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;

public class ElectricalLoadIecConfigureViewModel : ElectricalLoadConfigureViewModelBase
{
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ICpdFeatureService m_FeatureService;
    private InfeedIecModel m_Infeed;
    private readonly ICpdService m_CpdService;
    private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
    private readonly ILoadDataProviderIec m_LoadDataProvider;
    private readonly ILoadIecValidator m_LoadValidator;
    private readonly IPluginCommandFactory m_PluginCommandFactory;

    public IIecElectricalNetProperties NetProperties { get; set; }
    /// <summary>
    /// Prefixes "AC " to the minimum of the net's nominal voltage range, formatted for the current
    /// culture without a unit symbol; a minimum of 400 gives "AC 400".
    /// </summary>
    public string NominalVoltage => $"AC {NetProperties.NominalVoltage.Minimum.AsDisplayValue(m_Services.Backend.CultureProvider.GetCurrentCulture(), showSymbol: false)}";
    public string Frequency => NetProperties.Frequency.AsDisplayValue(m_Services.Backend.CultureProvider.GetCurrentCulture(), showSymbol: false);
    public ElectricalLoadIecModel ElectricalLoad { get; set; }
    public IFeederIec Feeder { get; private set; }

    public ElectricalLoadIecConfigureViewModel(IReadOnlyDevice device, ICpdServiceContainer services,
        ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, IInfeedIecHelper infeedHelper, IParamterizedCpdPluginCommand saveCommand,
        IGraphHelper graphHelper, ICpdFeatureService featureService, ICpdService cpdService, ISinamicsLoadHelper sinamicsLoadHelper,
        ILoadDataProviderIec loadDataProvider, ILoadIecValidator loadValidator, IPluginCommandFactory pluginCommandFactory) :
        base(device, services, saveCommand, graphHelper)
    {
        ArgumentValidator.AssertNotNull(() => services);
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_InfeedHelper = infeedHelper;
        m_FeatureService = featureService;
        m_CpdService = cpdService;
        m_SinamicsLoadHelper = sinamicsLoadHelper;
        m_LoadDataProvider = loadDataProvider;
        m_LoadValidator = loadValidator;
        m_PluginCommandFactory = pluginCommandFactory;

        // Reading happens inside a disabled-saving scope so that values assigned while loading are
        // not written back through the save path.
        using (m_SavingDisabler.DisableScope())
        {
            ReadLoadIec();
            ReadFeeder();
        }

        // Runs after the scope and needs ElectricalLoad, which ReadLoadIec has just set.
        SetActiveConfigurator(ElectricalLoad.LoadType);
    }

    protected override bool CanNavigateToAssociatedFeeder()
    {
        // Soft-starter pages can navigate only if the host and the four simulation
        // sub-configurations all report no validation errors.
        if (ActiveConfigurator is SoftStarterLoadIecConfigureViewModel softStarterLoadIecConfigureViewModel && ActiveConfigurator is ValidatableViewModelBase)
        {
            bool hasErrorsOnSimulation =
               ((ValidatableViewModelBase)softStarterLoadIecConfigureViewModel.SoftStarterLoadSimulation.MotorConfiguration).HasErrors ||
               ((ValidatableViewModelBase)softStarterLoadIecConfigureViewModel.SoftStarterLoadSimulation.MechanicalLoadConfiguration).HasErrors ||
               ((ValidatableViewModelBase)softStarterLoadIecConfigureViewModel.SoftStarterLoadSimulation.ApplicationParameterConfiguration).HasErrors ||
               ((ValidatableViewModelBase)softStarterLoadIecConfigureViewModel.SoftStarterLoadSimulation.AdditionalFunctionsConfiguration).HasErrors;

            return !HasErrors && !hasErrorsOnSimulation;
        }

        // Power-supply pages also need their SITOP configuration to be free of errors. Any other
        // configurator, or one that is not a ValidatableViewModelBase, falls through to the base
        // rule.
        if (ActiveConfigurator is PowerSupplyLoadIecConfigViewModel powerSupplyLoadIecConfigViewModel && ActiveConfigurator is ValidatableViewModelBase)
        {
            bool hasErrorsOnPowerSupply = ((ValidatableViewModelBase)powerSupplyLoadIecConfigViewModel.SitopConfiguration).HasErrors;
            return !HasErrors && !hasErrorsOnPowerSupply;
        }

        return base.CanNavigateToAssociatedFeeder();
    }

    public override void OnFeederChanged()
    {
        ReadFeeder();
    }

    public override void Update()
    {
        using (m_SavingDisabler.DisableScope())
        {
            ReadLoadIec();
            ReadFeeder();
            // The old configurator is kept so it can be disposed only after the replacement has
            // been created and assigned.
            var oldConfigViewModel = ActiveConfigurator;
            SetActiveConfigurator(ElectricalLoad.LoadType);
            oldConfigViewModel?.Dispose();
            Refresh();
        }

        ((DelegateCommand<object>)m_NavigateToAssociatedFeederCommand)?.RaiseCanExecuteChanged();
    }

    protected override void OnShowHelpToggled(bool newValue)
    {
        if (ActiveConfigurator is ConfigPageViewModel activeViewModel)
        {
            // Only configurators derived from ConfigPageViewModel receive the help toggle; others
            // ignore it.
            activeViewModel.ShowHelp = newValue;
        }
    }

    protected override void NavigateToAssociatedFeeder()
    {
        m_Services?.Platform?.NavigationService?.Navigate(Feeder);
    }

    protected override void NavigateToInfeed()
    {
        m_Services?.Platform?.NavigationService?.Navigate(m_Infeed);
    }

    private void ReadLoadIec()
    {
        ElectricalLoad = m_MainCircuitEnvironmentIec.GetElectricalLoads(m_LoadFeederGroup).OfType<ElectricalLoadIecModel>().FirstOrDefault();
        // A missing outside-cable model is replaced with an empty one, so later code can read
        // CableOutside without a null check.
        ElectricalLoad.CableOutside ??= new IecCablePropertiesModel();
        m_Infeed = m_InfeedHelper.GetInfeedParent(m_LoadFeederGroup);

        NetProperties = m_Infeed.InfeedSettings.ElectricalNet;
        // The maximum short-circuit current is shown in kilo-amperes and the installation altitude
        // in metres, both without a unit symbol.
        ShortCircuitCurrent = m_Infeed?.InfeedSettings.IkMax.AsUnit(Unit.KiloAmpere).AsDisplayValue(CurrentCulture, showSymbol: false);
        MaximumInstallationAltitude = m_Infeed?.InfeedSettings.MaximumInstallationAltitude?.AsUnit(Unit.Meter).AsDisplayValue(CurrentCulture, showSymbol: false);
    }

    private void ReadFeeder()
    {
        // Only the first feeder of the device's group is used; with none, Feeder and the display
        // name become null.
        Feeder = m_MainCircuitEnvironmentIec.GetFeeders(Device.GetGroup()).FirstOrDefault();
        AssociatedFeederDisplayName = Feeder?.DisplayName;
    }

    private void OnActiveConfiguratorLoadTypeChanged(object sender, LoadTypeChangedEventArgs e)
    {
        var tmpOldConfigViewModel = ActiveConfigurator;
        // The new configurator is created first and told about the external change (old type, new
        // type, graph) before the previous one is disposed.
        SetActiveConfigurator(e.NewLoadType);
        ActiveConfigurator?.OnElectricalLoadTypeWasChangedExternal(e.OldLoadType, e.NewLoadType, e.Graph);
        tmpOldConfigViewModel?.Dispose();
    }

    private void SetActiveConfigurator(CpdElectricalLoadType electricalLoadType)
    {
        // Detaching all three handlers stops the outgoing configurator from calling back into this
        // host once it is replaced.
        if (ActiveConfigurator != null)
        {
            ActiveConfigurator.LoadTypeChanged -= OnActiveConfiguratorLoadTypeChanged;
            ActiveConfigurator.PropertyChanged -= OnActiveConfiguratorPropertyChanged;

            if (ActiveConfigurator is INotifyDataErrorInfo activeValidatableViewModel)
            {
                activeValidatableViewModel.ErrorsChanged -= OnActiveConfiguratorErrorChanged;
            }
        }

        // One argument object carries the load, device, services, commands and infeed to whichever
        // configurator is built.
        var  iecContext = new ElectricalLoadIecViewModelArgs { 
            ElectricalLoad = ElectricalLoad, LoadDevice = Device, Services = m_Services, CpdService = m_CpdService, SaveCommand = SaveCommand,
            FeatureService = m_FeatureService, LoadDataProvider = m_LoadDataProvider, InfeedHelper = m_InfeedHelper,
            NavigateToAssociatedFeederCommand = NavigateToAssociatedFeederCommand, MainCircuitEnvironmentIec = m_MainCircuitEnvironmentIec, 
            PluginCommandFactory = m_PluginCommandFactory, SinamicsLoadHelper = m_SinamicsLoadHelper, LoadValidator = m_LoadValidator, 
            Infeed = m_Infeed, 
        };

        // Each supported load type maps to exactly one IEC configurator; any other value yields
        // null.
        ILoadConfigViewModel configViewModel = electricalLoadType switch
        {
            CpdElectricalLoadType.MotorDirectlySwitched => new DirectOnlineLoadIecConfigViewModel(iecContext),
            CpdElectricalLoadType.UserDefinedLoad => new UserDefinedLoadConfigureIecViewModel(iecContext),
            CpdElectricalLoadType.MotorSoftStarted => new SoftStarterLoadIecConfigureViewModel(iecContext),
            CpdElectricalLoadType.PowerSupply => new PowerSupplyLoadIecConfigViewModel(iecContext),
            CpdElectricalLoadType.MotorSinamicsControlled => new SinamicsLoadIecConfigureViewModel(iecContext),
            CpdElectricalLoadType.PowerSocket => new PowerSocketLoadIecConfigureViewModel(iecContext),
            _ => null,
        };

        if (configViewModel == null)
        {
            // For an unsupported type the active configurator is cleared, and the previous
            // instance is left for the caller to dispose.
            CPDLogger.Warn($"The load type {electricalLoadType} is not supported.");
            ActiveConfigurator = null;
            return;
        }
        
        // Initialize runs before any subscription, and ActiveConfigurator is assigned last.
        configViewModel.Initialize();
        configViewModel.LoadTypeChanged += OnActiveConfiguratorLoadTypeChanged;
        configViewModel.PropertyChanged += OnActiveConfiguratorPropertyChanged;

        if (configViewModel is INotifyDataErrorInfo validatableViewModel)
        {
            validatableViewModel.ErrorsChanged += OnActiveConfiguratorErrorChanged;
        }
            
        ActiveConfigurator = configViewModel;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The active configurator is disposed together with the host; configurators replaced
            // earlier were already disposed by Update or the load-type handler.
            ActiveConfigurator?.Dispose();
            m_SavingDisabler.Dispose();
        }

        base.Dispose(disposing);
    }

    private void OnActiveConfiguratorErrorChanged(object sender, DataErrorsChangedEventArgs e)
    {
        // Re-queries the navigate command on the application dispatcher, because CanExecuteChanged
        // is raised for the UI; Invoke blocks until that has run.
        Application.Current.Dispatcher.Invoke(() =>
        {
            ((DelegateCommand<object>)m_NavigateToAssociatedFeederCommand)?.RaiseCanExecuteChanged();
        });
    }

    private void OnActiveConfiguratorPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            ((DelegateCommand<object>)m_NavigateToAssociatedFeederCommand)?.RaiseCanExecuteChanged();
        });
    }
}
