/*
 * Base view model for a feeder's configuration page, generic over the device-selection result
 * type. The constructor takes its services from the args, builds the calculation-and-results child
 * with two callbacks (CalculateResult and OnDifferentStarterSelected), and registers for status
 * and graph-change notifications until Dispose. Status changes re-derive HasWarning and rebuild
 * the SLD view and filter warnings. Graph changes either run a full Update or refresh those parts
 * and the starters. Update rereads data, refreshes and reselects starters inside the saving
 * disabler's scope. Derived classes supply Feeder and ElectricalLoad and override the empty hooks,
 * such as SelectDevices, CreateDevices, ReadData and Calculate.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels
{
  public abstract class FeederConfigureViewModel<TResult> : ConfigPageViewModel, IFeederConfigureViewModel, IChangeTrackingListener, IStatusUpdateListener
  {
    public abstract ICpdFeeder Feeder
    {
      get;
    }

    /// <summary>
    /// Computed from Feeder on every read and never cached, so nothing here raises a change
    /// notification for it.
    /// </summary>
    public bool ShowFeederTemperatureWarningFused
    {
      get
      {
        return Feeder.ShowFeederTemperatureWarningFused();
      }
    }

    public abstract ICpdElectricalLoad ElectricalLoad
    {
      get;
    }

    protected DeviceFilterLog m_FilterLog;

    protected readonly ICpdDataProvider m_CpdDataProvider;

    protected IReadOnlyExtensibleGroup m_ControlDevicesGroup;

    protected ICpdServiceContainer m_Services;

    protected ICpdService m_CpdService;

    protected ICpdAssistant m_CpdAssistant;

    protected DelegateCommand m_NavigateToAccessoriesCommand;

    protected ICpdStatistics m_Statistics;

    protected IPluginCommandFactory m_PluginCommandFactory;

    protected ITextProvider m_TextProvider;

    public FeederCalculationAndResultsViewModel<TResult> CalculationAndResultsViewModel { get; }

    private bool m_HasWarning;
    /// <summary>
    /// The value is pushed to the results child only when SetAndNotify reports an actual change, so
    /// setting the same value twice does nothing.
    /// </summary>
    public bool HasWarning
    {
      get
      {
        return m_HasWarning;
      }
      set
      {
        if (SetAndNotify(ref m_HasWarning, value, nameof(HasWarning)))
        {
          CalculationAndResultsViewModel.HasWarning = value;
        }
      }
    }
    public DeviceSelectionDebugInfoViewModel DeviceSelectionDebugInfo { get; } = new();

    private string m_ConnectionTypeReplacement;

    /// <summary>
    /// Unlike the SetAndNotify properties, this raises PropertyChanged on every set, even when the
    /// value is unchanged.
    /// </summary>
    public string ConnectionTypeReplacementMessage
    {
      get
      {
        return m_ConnectionTypeReplacement;
      }
      set
      {
        m_ConnectionTypeReplacement = value;
        OnPropertyChanged(nameof(ConnectionTypeReplacementMessage));
      }
    }

    private SldConfigViewModel m_SldView;
    public SldConfigViewModel SldView
    {
      get
      {
        return m_SldView;
      }
      set
      {
        SetAndNotify(ref m_SldView, value, nameof(SldView));
      }
    }

    /// <summary>
    /// Expansion states are kept in session storage under a key tied to this feeder's control
    /// devices group. The first three sections default to expanded and cable characteristics
    /// defaults to collapsed.
    /// </summary>
    public bool ExpandInfeedSettings
    {
      get
      {
        return GetBooleanSessionKey(Constants.ExpandInfeedSettings, defaultValue: true, m_ControlDevicesGroup);
      }
      set
      {
        SetBooleanSessionKey(Constants.ExpandInfeedSettings, value, m_ControlDevicesGroup, nameof(ExpandInfeedSettings));
      }
    }

    public bool ExpandBasicConfiguration
    {
      get
      {
        return GetBooleanSessionKey(Constants.ExpandBasicConfiguration, defaultValue: true, m_ControlDevicesGroup);
      }
      set
      {
        SetBooleanSessionKey(Constants.ExpandBasicConfiguration, value, m_ControlDevicesGroup, nameof(ExpandBasicConfiguration));
      }
    }

    public bool ExpandAdvancedConfiguration
    {
      get
      {
        return GetBooleanSessionKey(Constants.ExpandAdvancedConfigration, defaultValue: true, m_ControlDevicesGroup);
      }
      set
      {
        SetBooleanSessionKey(Constants.ExpandAdvancedConfigration, value, m_ControlDevicesGroup, nameof(ExpandAdvancedConfiguration));
      }
    }

    public bool ExpandCableCharacteristics
    {
      get
      {
        return GetBooleanSessionKey(Constants.ExpandCableCharacteristics, defaultValue: false, m_ControlDevicesGroup);
      }
      set
      {
        SetBooleanSessionKey(Constants.ExpandCableCharacteristics, value, m_ControlDevicesGroup, nameof(ExpandCableCharacteristics));
      }
    }

    /// <summary>
    /// Update opens a scope on this object around its whole refresh. Dispose sets it to null, after
    /// which the null-conditional in Update yields a null using resource, which C# accepts.
    /// </summary>
    protected Disabler m_SavingDisabler = new();

    /// <summary>
    /// Culture and session storage are read through null-conditionals, but the body dereferences
    /// args.Cyravex and its Services directly, so both must be non-null.
    /// </summary>
    protected FeederConfigureViewModel(FeederViewModelArgs args)
             : base(args.Cyravex?.Services?.Backend.CultureProvider.GetCurrentCulture(), args.Cyravex?.Services?.Backend.SessionStorage)
    {
      m_ControlDevicesGroup = args.Cyravex.ControlDeviceGroup;
      m_Services = args.Cyravex.Services;
      m_CpdAssistant = args.Cpd.Common.Assistant;
      m_Statistics = args.Cpd.Common.Statistics;
      m_CpdService = args.Cpd.Common.Service;
      m_PluginCommandFactory = args.Cpd.Common.PluginCommandFactory;
      m_TextProvider = args.Cpd.Common.Service?.TextProvider;
      m_CpdDataProvider = args.Cpd.Common.Service?.CpdDataProvider;
      m_FilterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.PmdMasterTable, CurrentCulture);

      // The child calls back into CalculateResult when a calculation is requested and into
      // OnDifferentStarterSelected when the user picks another starter.
      CalculationAndResultsViewModel = new(CalculateResult, OnDifferentStarterSelected, m_Services?.Platform.PopupService, m_TextProvider);

      // Listeners are registered before Initialize runs and are removed only in Dispose.
      RegisterListners();

      Initialize();
    }

    /// <summary>
    /// Sealed, so derived classes cannot change what runs during construction.
    /// </summary>
    public sealed override void Initialize()
    {
      base.Initialize();
    }

    public ICommand NavigateToLoadCommand
    {
      get
      {
        // A new command is created on every read, unlike the cached accessories command.
        return new DelegateCommand(NavigateToLoad);
      }
    }

    public ICommand NavigateToAccessoriesCommand
    {
      get
      {
        // Cached so that RaiseCanExecuteChanged in OnChange and Update reaches the bound instance.
        // It stays null until first read, and those calls are skipped until then.
        return m_NavigateToAccessoriesCommand ??= new(
            NavigateToAccessories,
            DoesAccessoriesDeviceExist);
      }
    }

    public virtual void OnStatusChanged()
    {
      // The SLD view and filter warnings are rebuilt only when the warning state flips. A status
      // change that leaves it the same costs nothing more.
      var newHasWarning = !ControlDeviceStatus.CheckIfControlsGroupIsOk(m_Services.Backend.StatusCalculationService, m_ControlDevicesGroup);
      if (newHasWarning != HasWarning)
      {
        HasWarning = newHasWarning;

        SetupSldView();
        ShowWarningsOnFilters();
      }
    }

    public void OnChange(GraphChangeSet changes)
    {
      // A null change set makes every comparison unequal, so it returns here. Any reason other
      // than user action, change or file open is ignored.
      if (changes?.ChangeReason != GraphChangeReason.UserAction && changes?.ChangeReason != GraphChangeReason.Change && changes?.ChangeReason != GraphChangeReason.FileOpen)
      {
        return;
      }
      // Example: if only an infeed group changed and this feeder's group is not in the set, the
      // full Update runs. If this group changed, only the SLD view, warnings, starters and
      // accessories command are refreshed.
      if (IsOnlyInfeedChanged(changes))
      {
        Update();
        return;
      }

      SetupSldView();
      ShowWarningsOnFilters();
      InitAvailableStarters();

      m_NavigateToAccessoriesCommand?.RaiseCanExecuteChanged();

      // Local function that is reached only after the reason check, so changes is non-null here.
      bool IsOnlyInfeedChanged(GraphChangeSet changes) => changes.GroupChanges.Any(c => InfeedExtensibleGroupTypeBase.IsInfeedGroup(c.Group)) && !changes.GroupChanges.Any(c => c.Group.Id == m_ControlDevicesGroup.Id);

    }

    protected virtual IReadOnlyList<TResult> SelectDevices()
    {
      // The default returns no results, which makes InitAvailableStarters clear the starter list.
      return Array.Empty<TResult>();
    }

    protected virtual void OnDifferentStarterSelected(TResult result)
    {
      // The rated-current hook also runs for a null result. Devices are created only for a real
      // selection, with the full starter list passed along.
      SetRatedCurrentofSelectedProtectionDevice(result);

      if (result != null)
      {
        CreateDevices(result, CalculationAndResultsViewModel.AvailableStarters);
      }
    }

    protected virtual void CreateDevices(TResult result, IReadOnlyList<TResult> allResults)
    {
    }

    protected virtual void SetRatedCurrentofSelectedProtectionDevice(TResult result)
    {
    }

    protected virtual void ShowWarningsOnFilters()
    {
    }

    protected virtual void NavigateToLoad()
    {
    }

    protected virtual void Calculate()
    {
    }

    protected virtual void ReadData()
    {
    }

    protected virtual void SetupSldView()
    {
    }

    protected virtual void InitAvailableStarters()
    {
      // The warning is recomputed even when no starters can be shown.
      HasWarning = !ControlDeviceStatus.CheckIfControlsGroupIsOk(m_Services.Backend.StatusCalculationService, m_ControlDevicesGroup);

      // Needs at least one device in the group and a load validation of Ok. If the service or
      // validator is null, the lifted comparison is false and the list is cleared.
      if (DevicesAreExisting(m_ControlDevicesGroup) && (m_CpdService?.LoadValidator?.Validate(ElectricalLoad)) == LoadStatus.Ok)
      {
        var allDevices = SelectDevices();

        if (allDevices != null && allDevices.Count > 0)
        {
          // Picks the result that matches the feeder's current devices. When none matches, results
          // are shown with no selection and filter warnings are not refreshed.
          var selectedDevice = allDevices.FirstOrDefault(r => CpdFeederDeviceSelectionResultComparer.IsEqual(Feeder, r));

          CalculationAndResultsViewModel.ShowResults(allDevices, selectedDevice, Feeder, m_FilterLog);

          if (selectedDevice != null)
          {
            ShowWarningsOnFilters();
          }
        }
        else
        {
          CalculationAndResultsViewModel.AvailableStarters.Clear();
        }
      }
      else
      {
        CalculationAndResultsViewModel.AvailableStarters.Clear();
      }
    }

    protected static bool DevicesAreExisting(IReadOnlyExtensibleGroup group)
    {
      // A null group counts as having no devices.
      return group is not null && group.GetDevices().Any();
    }

    /// <summary>
    /// Called when a selection input changes, so messages from the previous selection do not
    /// linger.
    /// </summary>
    protected void OnDeviceSelectionRelevantParameterChanged()
    {
      ConnectionTypeReplacementMessage = null;
      CalculationAndResultsViewModel.ShowNoResultsMessage = false;
      CalculationAndResultsViewModel.ShowNoResultsInfoMessage = false;
    }

    public void Update()
    {
      // The order matters: ReadData first so that the SLD view, Refresh and starter selection see
      // current values. The SLD view is skipped under unit tests.
      using (m_SavingDisabler?.DisableScope())
      {
        ReadData();
        if (!TestDetector.IsUnitTest)
        {
          SetupSldView();
        }
        Refresh();
        InitAvailableStarters();

        m_NavigateToAccessoriesCommand?.RaiseCanExecuteChanged();
      }
    }

    public override void Refresh()
    {
      // The results child is refreshed before the base page.
      CalculationAndResultsViewModel.Refresh();
      base.Refresh();
    }

    /// <summary>
    /// Callback for the results child: recalculate, then rebuild the SLD view so it shows the new
    /// values.
    /// </summary>
    private void CalculateResult()
    {
      Calculate();
      SetupSldView();
    }

    private void NavigateToAccessories()
    {
      // Looks among the devices of the parent group and navigates to the first accessories device.
      // Nothing happens when there is none.
      var accessoriesDevice = m_ControlDevicesGroup.GetParent().GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
      if (accessoriesDevice != null)
      {
        m_Services.Platform.NavigationService.Navigate(accessoriesDevice);
      }
    }

    /// <summary>
    /// CanExecute for the accessories command. A group without a parent reports false.
    /// </summary>
    private bool DoesAccessoriesDeviceExist()
    {
      var parent = m_ControlDevicesGroup.GetParent();
      if (parent is null)
      {
        return false;
      }
      return parent.GetDevices().Any(AccessoriesDeviceType.IsAccessoriesDeviceType);
    }

    private void RegisterListners()
    {
      m_Services.Backend.StatusCalculationService.RegisterListener(this);
      m_Services.Backend.ChangeTracker.RegisterListener(this);
    }

    private void UnregisterListners()
    {
      m_Services.Backend.StatusCalculationService.UnregisterListener(this);
      m_Services.Backend.ChangeTracker.UnregisterListener(this);
    }

    /// <summary>
    /// When disposing, the listeners are removed so no further callbacks reach this object. The SLD
    /// view and saving disabler are then disposed and set to null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        UnregisterListners();
        SldView?.Dispose();
        SldView = null;
        m_SavingDisabler?.Dispose();
        m_SavingDisabler = null;
      }
    }
  }
}
