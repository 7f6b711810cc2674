using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Desktop.Plugin.SoftStarterSimulation.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.SoftStarterSimulation;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SoftStarterLoad.ViewModels;

/// <summary>
/// IEC view model of the configure tab for a <see cref="Desktop.Plugin.Objects.Load.SoftStarterLoad"/>
/// </summary>
public class SoftStarterLoadIecConfigureViewModel : LoadConfigViewModelBase<ElectricalLoadIecModel>
{
    /// <summary>
    /// While a DisableScope is open, Save does not run the save command, so nested changes collapse
    /// into the single explicit save that follows the scope.
    /// </summary>
    private readonly Disabler m_SavingDisabler;

    private readonly ICpdServiceContainer m_Service;

    private readonly IParamterizedCpdPluginCommand m_SaveCommand;
    private readonly ICpdService m_CpdService;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ILoadDataProviderIec m_LoadDataProvider;

    private bool m_ShowSideConfigurator;

    private readonly DelegateCommand m_NavigateToAssociatedFeederCommand;

    /// <constructor />
    [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
    public SoftStarterLoadIecConfigureViewModel(ElectricalLoadIecViewModelArgs args)
        : base(
            args?.ElectricalLoad,
            args?.LoadDevice,
            args?.Services,
            args?.CpdService?.DisclaimerService,
            args?.FeatureService)
    {
        // These checks run after the base constructor has already received the possibly null
        // values, so a missing argument is reported here rather than as a later null dereference.
        ArgumentValidator.AssertNotNull(() => args);
        ArgumentValidator.AssertNotNull(() => args.Services);
        ArgumentValidator.AssertNotNull(() => args.ElectricalLoad);
        ArgumentValidator.AssertNotNull(() => args.SaveCommand);
        ArgumentValidator.AssertNotNull(() => args.CpdService);
        // LoadDevice comes from the base class, so it can only be checked once the base
        // constructor has run.
        ArgumentValidator.AssertNotNull(() => (this.LoadDevice));
        ArgumentValidator.AssertNotNull(() => args.InfeedHelper);
        ArgumentValidator.AssertNotNull(() => args.LoadDataProvider);

        m_SavingDisabler = new Disabler();
        m_CpdService = args!.CpdService;
        m_InfeedHelper = args.InfeedHelper;
        m_LoadDataProvider = args.LoadDataProvider;
        m_SaveCommand = args.SaveCommand;
        m_Service = args.Services;
        // The command's can-execute state depends on the load feeder group, so
        // OnPagePropertyChanged raises CanExecuteChanged whenever a configuration page changes.
        m_NavigateToAssociatedFeederCommand = args.NavigateToAssociatedFeederCommand as DelegateCommand;

        // Both child view models need LoadDevice and ElectricalLoad, which are valid only after
        // the asserts above.
        CableCharacteristics = new CableCharacteristicsOutsideIecViewModel(args, Save);
        // The save callback creates a new plugin command for ElectricalLoad each time the
        // simulation asks for a save.
        SoftStarterLoadSimulation =
            new SoftStarterLoadSimulation(ElectricalLoad, m_SaveCommand, m_CpdService, m_InfeedHelper);

        // SoftStarterLoadSimulation must exist before this call because its configuration pages
        // are subscribed here.
        SetCpdInterface(this.LoadDevice, m_Service);
    }

    /// <summary>
    /// The cable characteristics
    /// </summary>
    public CableCharacteristicsOutsideIecViewModel CableCharacteristics { get; }

    /// <summary>
    /// Hold's all configurations regarding the simulation of the soft starter
    /// </summary>
    public SoftStarterLoadSimulation SoftStarterLoadSimulation { get; set; }

    /// <summary>
    /// The page shown in the side configurator.
    /// </summary>
    public ConfigPageViewModel? SideConfigurator { get; set; }

    /// <summary>
    /// The display text for the on period.
    /// </summary>
    public string OnPeriodDisplayText => StsConfigHelper.GetOnPeriodDisplayText(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration.AdditionalFunctionsConfigurator);

    /// <summary>
    /// Returns whether this load is an IEC load.
    /// </summary>
    public bool IsElectricalLoadIec => ElectricalLoad != null;

    /// <summary>
    /// If the side configurator should be shown. Set to true to show the side configurator.
    /// </summary>
    public bool ShowSideConfigurator
    {
        get => m_ShowSideConfigurator;
        set
        {
            m_ShowSideConfigurator = value;
            OnPropertyChanged(nameof(ShowSideConfigurator));
        }
    }

    /// <summary>
    /// <see cref="ICommand" /> to change the side configurator visibility.
    /// </summary>
    public ICommand ChangeSideConfiguratorVisibility => new DelegateCommand(
        () =>
        {
            // Toggles visibility, so the same command both opens and closes the side configurator.
            ShowSideConfigurator = !ShowSideConfigurator;
            // Needs to be reset to not open the same view after reopening
            SoftStarterLoadSimulation.AdditionalFunctionsConfiguration.AdditionalFunctionsConfigurator.OpenAdditionalFunctionsClicked = string.Empty;
        });

    /// <summary>
    /// Gets or sets a value indicating whether the additional functions are currently expanded in the UI.
    /// This controls whether the additional functions section is displayed expanded or collapsed.
    /// </summary>
    public bool ExpandAdditionalFunctions
    {
        // The expanded state is kept as a session key per load device rather than in a field, so
        // it outlives this view model.
        get => GetBooleanSessionKey(Constants.ExpandAdditionalConfiguration, false, LoadDevice);
        set => SetBooleanSessionKey(Constants.ExpandAdditionalConfiguration, value, LoadDevice, nameof(ExpandAdditionalFunctions));
    }

    /// <summary>
    /// Get available load location options.
    /// </summary>
    public IEnumerable<LoadLocation> AvailableLocation => [LoadLocation.OutsideCabinet];

    /// <summary>
    /// Get the selected load location.
    /// </summary>
    public new LoadLocation SelectedLocation => ElectricalLoad.LoadLocation;

    /// <summary>
    /// The checkbox whether or not to integrate this load in a concurrency group.
    /// </summary>
    public bool IntegrateInConcurrencyGroup
    {
        // Any group value other than NotUsed counts as integrated.
        get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
        set
        {
            // Setting the value saves at once through Save, which does nothing while saving is
            // disabled.
            ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
            OnPropertyChanged(nameof(IntegrateInConcurrencyGroup));
            Save();
        }
    }

    /// <summary>
    /// The total length of the output cable.
    /// </summary>
    [ShouldTriggerSave]
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateCableLengthIec))]
    public int SelectedCableLength
    {
        get
        {
            // A missing cable length shows as 0 metres.
            var cableLength = LoadIecHelpers.GetCompleteCableLength(ElectricalLoad);

            return cableLength?.GetInt(Unit.Meter) ?? 0;
        }
        set
        {
            // The value is taken as whole metres, for example 25 becomes 25 m on the load.
            LoadIecHelpers.SetCompleteCableLength(ElectricalLoad, value.As(Unit.Meter));
            OnPropertyChanged(nameof(SelectedCableLength));
        }
    }

    /// <summary>
    /// Handlers must come off the old configuration pages before the interface is swapped;
    /// otherwise the old pages keep raising saves and the new ones are never subscribed.
    /// </summary>
    private void SetCpdInterface(IReadOnlyDevice device, ICpdServiceContainer service)
    {
        // Unsubscribe from Save events on old configuration
        UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MotorConfiguration);
        UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MechanicalLoadConfiguration);
        UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.ApplicationParameterConfiguration);
        UnRegisterOnPagePropertyChanged(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration);

        // Changes the configuration to the new CPD interface
        SoftStarterLoadSimulation.SetCpdInterface(device, service);

        // Reregister Save events
        RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MotorConfiguration);
        RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.MechanicalLoadConfiguration);
        RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.ApplicationParameterConfiguration);
        RegisterOnPagePropertyChanged(SoftStarterLoadSimulation.AdditionalFunctionsConfiguration);
    }

    /// <inheritdoc />
    protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
    {
        // The load type is set before the save command runs, so the saved load already carries the
        // new type.
        ElectricalLoad.LoadType = newLoadType;

        // The simulation status, the controls group and the change notification are all written
        // into the same graph as the save.
        m_SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) =>
        {
            // Set electrical simulation status
            m_CpdService.CpdDataProvider.RemoveStsSimulationInvalidStatus(LoadFeederGroup, graph);
            AddOrResetControlsGroup(graph);
            RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
        });
    }

    /// <inheritdoc />
    public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
    {
        // Adjusting properties and refreshing raise property changes that would each save; the
        // scope suppresses them in favour of the one save below.
        using (m_SavingDisabler.DisableScope())
        {
            m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);

            AddOrResetControlsGroup(graph);

            // Adjust existing configuration to the new load type.
            SoftStarterLoadSimulation.MotorConfiguration.OnLoadTypeChangedExternalToSoftStarter(graph);

            Refresh();
        }

        // This saves into the graph supplied by the external change, not as a new plugin command.
        m_SaveCommand.Execute(graph, ElectricalLoad);
    }

    /// <inheritdoc />
    public override void Update()
    {
        // During update the CPD Interface is replaced, therefore all ViewModels need to be changed to the new interface
        SetCpdInterface(LoadDevice, m_Service);
        Refresh();
    }

    /// <inheritdoc />
    protected override void OnShowHelpToggled(bool newValue)
    {
        CableCharacteristics.ShowHelp = newValue;
    }

    /// <summary>
    /// Checks if the load is still assigned to a load feeder and adds a controls group.
    /// If it is not anymore the plugin is exited.
    /// </summary>
    /// <param name="graph">The graph that can contain potential side effects.</param>
    private void AddOrResetControlsGroup(IGraph graph)
    {
        // Ignore that a SLD is not available
        m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
    }

    /// <summary>
    /// Unsubscribes from the PropertyChanged event of the provided <see cref="INotifyPropertyChanged"/> object.
    /// </summary>
    /// <param name="configuration">An object of type <see cref="INotifyPropertyChanged"/> from which to unsubscribe.</param>
    private void UnRegisterOnPagePropertyChanged(INotifyPropertyChanged? configuration)
    {
        // The logic happens in OnPagePropertyChanged
        if (configuration is not null)
        {
            configuration.PropertyChanged -= OnPagePropertyChanged;
        }
    }

    /// <summary>
    /// Subscribes to the PropertyChanged event of the provided <see cref="INotifyPropertyChanged"/> object.
    /// </summary>
    /// <param name="configuration">An object of type <see cref="INotifyPropertyChanged"/> to subscribe to.</param>
    private void RegisterOnPagePropertyChanged(INotifyPropertyChanged? configuration)
    {
        // The logic happens in OnPagePropertyChanged
        if (configuration is not null)
        {
            configuration.PropertyChanged += OnPagePropertyChanged;
        }
    }

    /// <summary>
    /// Adjusts <see cref="ICommand.CanExecuteChanged"/> of <see cref="m_NavigateToAssociatedFeederCommand"/> triggered by property changes and calls <see cref="LoadConfigViewModelBase{TElectricalLoad}.OnPagePropertyChanged"/>.
    /// </summary>
    /// <param name="sender">The Objetc that raised the event.</param>
    /// <param name="e">The <see cref="PropertyChangedEventArgs"/> describing which property has changed.</param>
    protected new void OnPagePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Work is deferred to the dispatcher so the command state and the base handling run after
        // the raising page has finished its own update.
        // A change raised while saving is disabled is handled with saving disabled as well.
        var savingEnabled = m_SavingDisabler.IsEnabled;
        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(() =>
        {
            m_NavigateToAssociatedFeederCommand?.RaiseCanExecuteChanged();
            if (savingEnabled)
            {
                base.OnPagePropertyChanged(sender, e);
            }
            else
            {
                using (m_SavingDisabler.DisableScope())
                {
                    base.OnPagePropertyChanged(sender, e);
                }
            }
        });
    }

    /// <inheritdoc/>
    public override void Save()
    {
        // IsEnabled is false while a DisableScope from m_SavingDisabler is open.
        if (m_SavingDisabler.IsEnabled)
        {
            m_SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad);
        }
    }
}
