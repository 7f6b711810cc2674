/*
 * Backs the main switch configuration page of one infeed, working with either IEC or UL data.
 * Update reads the infeed and the stored main switch settings into bindable properties. Property
 * setters then carry dependent values along (feeder total, rated current, trip unit list, breaking
 * capacity) and persist the result through Save. CalculateCommandAction builds 3LD or 3VA filter
 * arguments from those properties, runs the matching device filter and fills Results. Selecting a
 * result creates the article device in the graph through a plugin command. Two Disabler fields
 * coordinate this: one keeps nested setter changes from saving one by one, the other keeps reloads
 * from creating articles. OnChange re-runs Update after undo or redo, and after removals that
 * leave the group without a main switch device.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

public partial class MainSwitchConfiguratorViewModel : ConfigPageViewModel, IChangeTrackingListener
{
    /// <summary>
    /// Cascading setter changes run inside this disabler's DisableScope, and the single Save call
    /// follows after the scope is disposed. Save and SaveInternal both check this disabler before
    /// writing anything.
    /// </summary>
    private readonly Disabler m_SavingDisabler = new();
    /// <summary>
    /// Held in its DisableScope for the whole of Update, and OnDifferentMainSwitchSelected returns
    /// early while it is disabled. Re-selecting the existing result during a reload therefore
    /// creates no new article device.
    /// </summary>
    private readonly Disabler m_CreateMainSwitchAritcleDisabler = new();

    /// <summary>
    /// Log of the latest device filter run. Each 3LD or 3VA calculation replaces it with the log
    /// the filter returns, and CheckFilterLogFailureReason reads its failure reasons when no device
    /// matched.
    /// </summary>
    protected DeviceFilterLog m_FilterLog;
    private readonly ICpdServiceContainer m_Services;
    private readonly IReadOnlyGroup m_MainSwitchGroup;
    private MainSwitchType m_SelectedTypeOfMainSwitch;
    private bool m_GroupBox3LDConfigurationVisibility;
    private bool m_GroupBox3VaConfigurationVisibility;
    private int m_SelectedNumberOfPoles;
    private SwitchType3LD m_SelectedSwitchType3LD;
    private TripUnitClass3VA m_SelectedKindOfTripUnitClass3Va;
    private TripUnit3VA m_SelectedTypeOfTripUnit3Va;
    private bool m_IsResultCurrentOfAllFeederIresCalculatedByCpd;
    private bool m_IsModeForRatedCurrentOfMainSwitchInAutomatically;
    private IEnumerable<TripUnit3VAViewModel> m_TypesOfTripUnit3Va;
    private Color3LD m_SelectedColor3LD;
    private readonly ICpdDataProvider? m_CpdDataProvider;
    private string m_RequiredMaximumLineSideFuse;
    private double m_ResultCurrentOfAllFeedersIres;
    private double m_RatedCurrentOfMainSwitch;
    private bool m_IsResultCurrentOfAllFeederIresWarningVisible;
    private readonly ICpdService? m_CpdService;
    private readonly ICpdStatistics m_Statistics;
    private readonly IGraphHelper m_GraphHelper;
    private MainSwitchViewModel? m_SelectedMainSwitch;
    private readonly IPluginCommandFactory m_PluginCommandFactory;
    private SldConfigViewModel m_MainSwitchSld;
    private double m_BreakingCapacityValue;
    /// <summary>
    /// Null until UpdateMainSwitch assigns it. While it is null, SetMainSwitchDeviceProperties does
    /// nothing, so device properties reach the model only after a main switch has been loaded.
    /// </summary>
    private MainSwitchDeviceProperties? m_SelectedMainSwitchDeviceProperties;
    private bool m_NoResultAvailable;
    private readonly MainSwitchDataIec? m_MainSwitchDataIec;
    private readonly IDisclaimerService? m_DisclaimerService;
    private readonly MainSwitchDataUl? m_MainSwitchDataUl;
    private string m_FailureReason;

    /// <summary>
    /// Looked up anew on each read as the first nested device of the group that passes
    /// IsMainSwitchDevice. Despite the null-forgiving operator it is null when the group holds no
    /// such device, and ArticleExists, CanMainSwitchBeRemoved, OnChange and the status lookups test
    /// for that.
    /// </summary>
    private IReadOnlyDevice m_MainSwitchDevice =>
        m_MainSwitchGroup.GetAllNestedDevices().FirstOrDefault(MainSwitchDeviceType.IsMainSwitchDevice)!;

    /// <summary>
    /// Filter results of main switch
    /// </summary>
    public ObservableCollection<MainSwitchViewModel> Results { get; } = new();

    /// <summary>
    /// Device selection debug info
    /// </summary>
    public DeviceSelectionDebugInfoViewModel DeviceSelectionDebugInfo { get; } = new();

    /// <summary>
    /// Main switch
    /// </summary>
    public IMainSwitch? MainSwitch { get; set; }

    /// <summary>
    /// Nominal voltage
    /// </summary>
    public string NominalVoltage =>
        MainSwitchConfigHelper.GetNominalVoltage(GetMainSwitchDataObj(), m_Services.Backend.CultureProvider.GetCurrentCulture());

    /// <summary>
    /// Frequency
    /// </summary>
    public string Frequency =>
        MainSwitchConfigHelper.GetFrequency(GetMainSwitchDataObj(), m_Services.Backend.CultureProvider.GetCurrentCulture());

    /// <summary>
    /// Short-Circuit current value of main switch
    /// </summary>
    public double ShortCircuitCurrent => SelectedNumberOfPoles != 1
        ? Ikmax3Pole
        : Ikmax1Pole;

    /// <summary>
    /// Ikmax3Pole
    /// </summary>
    public double Ikmax3Pole { get; set; }

    /// <summary>
    /// Ikmax1Pole
    /// </summary>
    public double Ikmax1Pole { get; set; }

    /// <summary>
    /// Implements the RelayCommand for isChecked event
    /// </summary>
    /// <value>Returns the object of type <see cref="ICommand"/></value>
    public ICommand NavigateToInfeedSettingsCommand
    {
        // Each read of a command property builds a new DelegateCommand around the private handler;
        // the command keeps no state of its own.
        get { return new DelegateCommand(NavigateToInfeedSettings); }
    }

    /// <summary>
    /// Navigate to main circuit
    /// </summary>
    public ICommand NavigateToMainCircuitCommand
    {
        get { return new DelegateCommand(NavigateToMainCircuit); }
    }

    /// <summary>
    /// Calculated by CPD to Feeders total currant
    /// </summary>
    public ICommand OnIresCalculatedByCpdSelected
    {
        get
        {
            // The checkbox state arrives as the command parameter and is forwarded to the
            // property. The property's setter does the recalculation and the saving.
            return new DelegateCommand<bool>(isChecked =>
            {
                IsResultCurrentOfAllFeederIresCalculatedByCpd = isChecked;
            });
        }
    }

    /// <summary>
    /// Calculated by CPD for main switch
    /// </summary>
    public ICommand OnRatedCurrentOfMainSwitchCalculatedAutoSelected
    {
        get
        {
            // Forwards the checkbox state. Turning automatic mode on copies the feeder total into
            // the rated current inside the property setter.
            return new DelegateCommand<bool>(isChecked =>
            {
                IsModeForRatedCurrentOfMainSwitchInAutomatically = isChecked;
            });
        }
    }

    /// <summary>
    /// Remove the main switch 
    /// </summary>
    public ICommand RemoveMainSwitchArticlecommand
    {
        // Removal runs through RemoveMainSwitchDevice. It deletes the article inside a graph
        // command and then clears the selection and the results.
        get { return new DelegateCommand(RemoveMainSwitchDevice); }
    }

    /// <summary>
    /// Returns whether main switch can be removed or not
    /// </summary>
    public bool CanMainSwitchBeRemoved => (SelectedMainSwitch is not null) || (m_MainSwitchDevice is not null);

    /// <summary>
    /// Resultant current of all feeders
    /// </summary>
    [CustomValidation(typeof(MainSwitchConfiguratorViewModelValidator), nameof(MainSwitchConfiguratorViewModelValidator.ValidateResultantCurrentDisplayString))]
    public double ResultCurrentOfAllFeedersIres
    {
        get => m_ResultCurrentOfAllFeedersIres;
        set
        {
            // SetAndNotify returns false for an unchanged value, so assigning the same current
            // again starts no cascade and no save.
            if (!SetAndNotify(ref m_ResultCurrentOfAllFeedersIres, value))
            {
                return;
            }

            using (m_SavingDisabler.DisableScope())
            {
                // Warns when the entered total is below what CPD calculated for the infeed. For
                // example, entering 80 while CalculatedIres is 100 shows the warning.
                IsResultCurrentOfAllFeederIresWarningVisible = value < CalculatedIres;
                // The rated current is never left below the feeder total: with rated 100 and a new
                // total of 125, rated becomes 125. In automatic mode it also follows downwards:
                // rated 200 and total 125 give 125, because the difference of 75 is non-zero. With
                // automatic mode off, rated stays 200.
                if (RatedCurrentOfMainSwitch < value)
                {
                    RatedCurrentOfMainSwitch = value;
                }
                else if (IsModeForRatedCurrentOfMainSwitchInAutomatically && Math.Abs(RatedCurrentOfMainSwitch - ResultCurrentOfAllFeedersIres) > 0)
                {
                    RatedCurrentOfMainSwitch = value;
                }

                // Notifying CalculateCommand makes bindings read a fresh command. Its can-execute
                // then re-checks the new current against the limit for the selected switch type.
                OnPropertyChanged(nameof(CalculateCommand));
                OnPropertyChanged(nameof(ShowResultantCurrentErrorMessage));
                // For IEC the trip unit list depends on the total, because ETU345 is dropped above
                // 160 A, so the list is rebuilt. Results computed for the old current are
                // discarded.
                SetTripUnits3VAFromKindOfTriUnit();
                ClearResults();
            }

            // Runs once, after the scope is disposed, and persists the total together with any
            // rated current or trip unit changes made above.
            Save();
        }
    }

    /// <summary>
    /// Rated current for main switch
    /// </summary>
    [CustomValidation(typeof(MainSwitchConfiguratorViewModelValidator), nameof(MainSwitchConfiguratorViewModelValidator.ValidateRatedCurrentDisplayString))]
    public double RatedCurrentOfMainSwitch
    {
        get => m_RatedCurrentOfMainSwitch;
        set
        {
            if (!SetAndNotify(ref m_RatedCurrentOfMainSwitch, value))
            {
                return;
            }

            using (m_SavingDisabler.DisableScope())
            {
                // A rated current above the 3LD limits makes the warning visible, and
                // TypesOfMainSwitch then omits the 3LD type. If that type is currently selected,
                // the first remaining type is chosen, so the selection stays within the offered
                // list.
                if (TypeOfMainSwitchWarningTextVisibility)
                {
                    if (SelectedTypeOfMainSwitch == MainSwitchType.Iec3LD3
                        || SelectedTypeOfMainSwitch == MainSwitchType.Ul3LD5_MCS)
                    {
                        SelectedTypeOfMainSwitch = TypesOfMainSwitch.FirstOrDefault();
                    }
                }

                OnPropertyChanged(nameof(CalculateCommand));
                OnPropertyChanged(nameof(ShowRatedCurrentErrorMessage));
                // Both the warning visibility and the list of switch types are derived from the
                // rated current, so bindings must read them again.
                OnPropertyChanged(nameof(TypeOfMainSwitchWarningTextVisibility));
                OnPropertyChanged(nameof(TypesOfMainSwitch));
                ClearResults();
            }

            Save();
        }
    }

    /// <summary>
    /// required maximum line-side fuse 
    /// </summary>
    public string RequiredMaximumLineSideFuse
    {
        get => m_RequiredMaximumLineSideFuse;
        set => SetAndNotify(ref m_RequiredMaximumLineSideFuse, value);
    }

    /// <summary>
    /// Calculated by CPD for feeders total current
    /// </summary>
    public bool IsResultCurrentOfAllFeederIresCalculatedByCpd
    {
        get => m_IsResultCurrentOfAllFeederIresCalculatedByCpd;
        set
        {
            if (!SetAndNotify(ref m_IsResultCurrentOfAllFeederIresCalculatedByCpd, value))
            {
                return;
            }

            using (m_SavingDisabler.DisableScope())
            {
                // Switching to CPD calculation replaces the entered total with CalculatedIres.
                // That assignment runs the total's own setter and its cascade.
                if (IsResultCurrentOfAllFeederIresCalculatedByCpd)
                {
                    ResultCurrentOfAllFeedersIres = CalculatedIres;
                }

                // Applied here as well because the total may be unchanged. In that case the
                // total's setter returns early and would not update the rated current.
                if (IsModeForRatedCurrentOfMainSwitchInAutomatically)
                {
                    RatedCurrentOfMainSwitch = ResultCurrentOfAllFeedersIres;
                }

                OnPropertyChanged(nameof(ShowResultantCurrentErrorMessage));
            }

            Save();
        }
    }

    /// <summary>
    /// Rated current mode for main switch
    /// </summary>
    public bool IsModeForRatedCurrentOfMainSwitchInAutomatically
    {
        get => m_IsModeForRatedCurrentOfMainSwitchInAutomatically;
        set
        {
            if (!SetAndNotify(ref m_IsModeForRatedCurrentOfMainSwitchInAutomatically, value))
            {
                return;
            }

            using (m_SavingDisabler.DisableScope())
            {
                // Entering automatic mode copies the current feeder total into the rated current.
                // Leaving the mode keeps the last rated value for manual editing.
                if (value)
                {
                    RatedCurrentOfMainSwitch = ResultCurrentOfAllFeedersIres;
                }

                OnPropertyChanged(nameof(ShowRatedCurrentErrorMessage));
            }

            Save();
        }
    }

    /// <summary>
    /// Selected Type of main switch
    /// </summary>
    public partial MainSwitchType SelectedTypeOfMainSwitch { get; set; }

    /// <summary>
    /// Three phase direct current motor group box visibility.
    /// </summary>
    public bool GroupBox3LDConfigurationVisibility
    {
        get => m_GroupBox3LDConfigurationVisibility;
        set => SetAndNotify(ref m_GroupBox3LDConfigurationVisibility, value);
    }

    /// <summary>
    /// Three phase direct current motor group box visibility.
    /// </summary>
    public bool GroupBox3VaConfigurationVisibility
    {
        get => m_GroupBox3VaConfigurationVisibility;
        set => SetAndNotify(ref m_GroupBox3VaConfigurationVisibility, value);
    }

    /// <summary>
    /// Switching element by number of poles
    /// </summary>
    public SwitchType3LD SelectedSwitchType3LD
    {
        get => m_SelectedSwitchType3LD;
        set
        {
            if (!SetAndNotify(ref m_SelectedSwitchType3LD, value))
            {
                return;
            }

            // Every configuration input feeds the filter, so a change makes the listed results
            // stale. They are cleared before the change is saved.
            ClearResults();
            Save();
        }
    }

    /// <summary>
    /// Number of poles
    /// </summary>
    public int SelectedNumberOfPoles
    {
        get => m_SelectedNumberOfPoles;
        set
        {
            if (!SetAndNotify(ref m_SelectedNumberOfPoles, value))
            {
                return;
            }

            // ShortCircuitCurrent picks the one-pole or three-pole value from this count, so
            // bindings read it again; both 3 and 4 give Ikmax3Pole.
            ClearResults();
            OnPropertyChanged(nameof(ShortCircuitCurrent));
            Save();
        }
    }

    /// <summary>
    /// Type of main switch Class
    /// </summary>
    public TripUnitClass3VA SelectedKindOfTripUnitClass3VA
    {
        get => m_SelectedKindOfTripUnitClass3Va;
        set
        {
            if (!SetAndNotify(ref m_SelectedKindOfTripUnitClass3Va, value))
            {
                return;
            }

            // The trip units on offer depend on the class. The list is rebuilt first, which may
            // replace the selected trip unit, before results are cleared and the change is saved.
            SetTripUnits3VAFromKindOfTriUnit();

            ClearResults();
            // The legend text is derived from the trip unit class, so it is refreshed here.
            OnPropertyChanged(nameof(ProtectiveFunctionsLegend));
            Save();
        }
    }

    /// <summary>
    /// Type of main switch model
    /// </summary>
    [OneOf(nameof(TypesOfTripUnit3VA), "SelectValueRequest", AvailableValuesMemberPath = "TripUnit3VA")]
    public TripUnit3VA SelectedTypeOfTripUnit3VA
    {
        get => m_SelectedTypeOfTripUnit3Va;
        set
        {
            if (!SetAndNotify(ref m_SelectedTypeOfTripUnit3Va, value))
            {
                return;
            }

            ClearResults();
            Save();
        }
    }

    /// <summary>
    /// Select the 3LD color 
    /// </summary>
    public Color3LD SelectedColor3Ld
    {
        get => m_SelectedColor3LD;
        set
        {
            if (!SetAndNotify(ref m_SelectedColor3LD, value))
            {
                return;
            }

            ClearResults();
            Save();
        }
    }

    /// <summary>
    /// Type of main switch
    /// </summary>
    public IEnumerable<MainSwitchType> TypesOfMainSwitch => GetTypeOfMainSwitch();

    /// <summary>
    /// Switching function
    /// </summary>
    public IEnumerable<SwitchType3LD> SwitchTypes3LD => NetStandard != NetStandard.IEC
        ? AvailableInGui.SwitchType3LDInGuiUl
        : AvailableInGui.SwitchType3LDInGuiIec;

    /// <summary>
    /// Type of main switch Class
    /// </summary>
    public static IEnumerable<int> NumberOfPoles => new[] { 3, 4 };

    /// <summary>
    /// Type of main switch Class
    /// </summary>
    public IEnumerable<Color3LD> OperatorColor => MainSwitchConfigHelper.GetOperatorColor(GetMainSwitchDataObj());

    /// <summary>
    /// Type of main switch Class
    /// </summary>
    public static IEnumerable<TripUnitClass3VA> KindOfTripUnitClass3VA => AvailableInGui.TripUnitClass3VAInGui;

    /// <summary>
    /// Type of main switch Model
    /// </summary>
    public IEnumerable<TripUnit3VAViewModel> TypesOfTripUnit3VA
    {
        get => m_TypesOfTripUnit3Va;
        set => SetAndNotify(ref m_TypesOfTripUnit3Va, value);
    }

    /// <summary>
    /// Implements the RelayCommand for save recalculate command
    /// </summary>
    public ICommand CalculateCommand
    {
        // Can-execute is read through a lambda, so it reflects the current values when the UI
        // asks, not the values at command creation.
        get { return new DelegateCommand(CalculateCommandAction, () => { return CanExecuteCalculateCommand; }); }
    }

    /// <summary>
    /// Temperature in the control cabinet
    /// </summary>
    public int TemperatureInsidePanel
    {
        get
        {
            // Stays -1 when neither IEC nor UL data is present. Otherwise the helper derives it
            // from the main circuit environment and infeed of the data object that is set; UL
            // overrides IEC if both were set.
            var temperatureInsidePanel = -1;
            if (m_MainSwitchDataIec is not null)
            {
                temperatureInsidePanel = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed
                    (m_MainSwitchDataIec.MainCircuitEnvironment, m_MainSwitchDataIec.Infeed);
            }

            if (m_MainSwitchDataUl is not null)
            {
                temperatureInsidePanel = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_MainSwitchDataUl.MainCircuitEnvironment, m_MainSwitchDataUl.Infeed);
            }

            return temperatureInsidePanel;
        }
    }

    /// <summary>
    /// Returns configuration header text 
    /// </summary>
    public string ConfigurationHeaderText3LD
    {
        get
        {
            var headerID = string.Empty;

            // IEC data selects the 3ld2 header text id and UL data the 3ld5 id. The text provider
            // resolves the id, and the result is null when no CPD service exists.
            if (m_MainSwitchDataIec is not null)
            {
                headerID = "3ld2Configuration";
            }
            else if (m_MainSwitchDataUl is not null)
            {
                headerID = "3ld5Configuration";
            }

            return m_CpdService?.TextProvider.GetText(headerID);
        }
    }

    /// <summary>
    /// Displays the results warning label if the Fetders current is lesser than the minimum current total  
    /// </summary>
    public bool IsResultCurrentOfAllFeederIresWarningVisible
    {
        // The under-value warning is hidden while the over-limit error for the total is shown, so
        // the two messages never appear together.
        get => m_IsResultCurrentOfAllFeederIresWarningVisible && !ShowResultantCurrentErrorMessage;
        set => SetAndNotify(ref m_IsResultCurrentOfAllFeederIresWarningVisible, value);
    }

    /// <summary>
    /// Get Infeed Resulting Current
    /// </summary>
    public double CalculatedIres
    {
        get
        {
            // Falls back to 0 when there is no data object or no data provider. UL also passes the
            // selected switch type, so the UL value can change with the type.
            var calculatedIres = 0d;

            if (m_MainSwitchDataIec is not null)
            {
                calculatedIres = m_CpdDataProvider?.GetInfeedResultingCurrent(m_MainSwitchDataIec.Infeed!).AsDouble() ?? 0;
            }

            if (m_MainSwitchDataUl is not null)
            {
                calculatedIres = m_CpdDataProvider?.GetInfeedResultingCurrent(m_MainSwitchDataUl.Infeed!, m_SelectedTypeOfMainSwitch).AsDouble() ?? 0;
            }

            return calculatedIres;
        }
    }

    /// <summary>
    /// SLD configuration for main switch
    /// </summary>
    public SldConfigViewModel MainSwitchSld
    {
        get => m_MainSwitchSld;
        set => SetAndNotify(ref m_MainSwitchSld, value);
    }

    /// <summary>
    /// Results Available
    /// </summary>
    public bool ResultsAvailable => Results?.Count > 0;

    /// <summary>
    /// Warning label visibility
    /// </summary>
    public bool RequiredMaximumLineSideFuseVisibility => !string.IsNullOrEmpty(RequiredMaximumLineSideFuse);

    /// <summary>
    /// Settings for infeed expander expanded state
    /// </summary>
    public bool ExpandInfeedSettings
    {
        // Expander state is stored as a session value scoped to this main switch group and
        // defaults to expanded when nothing is stored yet.
        get => GetBooleanSessionKey(Constants.ExpandInfeedSettings, true, m_MainSwitchGroup);
        set => SetBooleanSessionKey(Constants.ExpandInfeedSettings, value, m_MainSwitchGroup, nameof(ExpandInfeedSettings));
    }

    /// <summary>
    /// Settings for Main switch currents expander expanded state
    /// </summary>
    public bool ExpandMainSwitchCurrents
    {
        get => GetBooleanSessionKey(Constants.ExpandMainSwitchCurrents, true, m_MainSwitchGroup);
        set => SetBooleanSessionKey(Constants.ExpandMainSwitchCurrents, value, m_MainSwitchGroup, nameof(ExpandMainSwitchCurrents));
    }

    /// <summary>
    /// Settings for Type of switch expander expanded state
    /// </summary>
    public bool ExpandTypeOfSwitch
    {
        get => GetBooleanSessionKey(Constants.ExpandTypeOfSwitch, true, m_MainSwitchGroup);
        set => SetBooleanSessionKey(Constants.ExpandTypeOfSwitch, value, m_MainSwitchGroup, nameof(ExpandTypeOfSwitch));
    }

    /// <summary>
    /// Settings for Main switch currents expander expanded state
    /// </summary>
    public bool ExpandBasicConfigration
    {
        get => GetBooleanSessionKey(Constants.ExpandBasicConfiguration, true, m_MainSwitchGroup);
        set => SetBooleanSessionKey(Constants.ExpandBasicConfiguration, value, m_MainSwitchGroup, nameof(ExpandBasicConfigration));
    }

    /// <summary>
    /// Selected MainSwitch
    /// </summary>
    public MainSwitchViewModel? SelectedMainSwitch
    {
        get => m_SelectedMainSwitch;
        set
        {
            if (!SetAndNotify(ref m_SelectedMainSwitch, value))
            {
                return;
            }

            // Only 3LD results carry a line-side fuse. For a 3VA selection the previous fuse text
            // stays as it was.
            SetRequiredMaximumLineSideFuse(value);
            // Device properties are derived from the new selection before the article is created,
            // so the model carries the properties of that selection.
            SetMainSwitchDeviceProperties();

            // Creates the article device for the chosen result unless a reload is running or the
            // selection was cleared. The SLD is rebuilt afterwards so it shows the current device.
            OnDifferentMainSwitchSelected(value);
            SetMainSwitchSld();

            OnPropertyChanged(nameof(CanMainSwitchBeRemoved));
        }
    }

    /// <summary>
    /// Protective Functions Legend
    /// </summary>
    public string ProtectiveFunctionsLegend => MainSwitchConfigHelper.GetProtectiveFunctionsLegend(SelectedKindOfTripUnitClass3VA, m_CpdService);

    /// <summary>
    /// Type of main switch warning text
    /// </summary>
    public string TypeOfMainSwitchWarningText
    {
        get
        {
            string headerId;
            var headerText = string.Empty;

            if (m_MainSwitchDataIec is not null)
            {
                headerId = "TypeOfMainSwitchWarningText";
                // The 3LD limits are formatted with the invariant culture and passed as arguments
                // to the text. UL data overrides IEC if both are set, and the text is null when no
                // CPD service exists.
                headerText = m_CpdService?.TextProvider.GetText(
                    headerId,
                    DeviceData3LD.MaximumRatedCurrentIec.ToString(CultureInfo.InvariantCulture),
                    DeviceData3LD.MaximumVoltageIec.ToString(CultureInfo.InvariantCulture));
            }

            if (m_MainSwitchDataUl is not null)
            {
                headerId = "TypeOfMainSwitchWarningText3LD5";
                headerText = m_CpdService?.TextProvider.GetText(
                    headerId,
                    DeviceData3LD.MaximumRatedCurrentUl.ToString(CultureInfo.InvariantCulture),
                    DeviceData3LD.MaximumVoltageUl.ToString(CultureInfo.InvariantCulture));
            }

            return headerText;
        }
    }

    /// <summary>
    /// Warning label of type of main switch warning text's visibility status
    /// </summary>
    public bool TypeOfMainSwitchWarningTextVisibility => IsMainSwitchWarningTextVisible();
    /// <summary>
    /// Property to get selected Results breaking capacity value
    /// </summary>
    public double BreakingCapacityValue
    {
        get => m_BreakingCapacityValue;
        set
        {
            if (!SetAndNotify(ref m_BreakingCapacityValue, value))
            {
                return;
            }

            // For the two 3LD types, any change of breaking capacity simply discards the results.
            if (SelectedTypeOfMainSwitch == MainSwitchType.Iec3LD3
                || SelectedTypeOfMainSwitch == MainSwitchType.Ul3LD5_MCS)
            {
                ClearResults();
            }
            else
            {
                // The value is in kA and is multiplied by 1000 before comparing with
                // BreakingCapacity3Va. With 50 required, a selected 3VA at 36000 fails and all
                // results are cleared. If the selection passes, only the results below 50000 are
                // marked invalid and the list stays.
                if (SelectedMainSwitch is MainSwitch3VaViewModel main3VaViewModel
                    && main3VaViewModel.BreakingCapacity3Va < (BreakingCapacityValue * 1000))
                {
                    ClearResults();
                }
                else
                {
                    var results = Results.OfType<MainSwitch3VaViewModel>()
                        .Where(m => m.BreakingCapacity3Va < BreakingCapacityValue * 1000);

                    foreach (var mainSwitchResult in results)
                    {
                        mainSwitchResult.IsValid = false;
                    }
                }
            }

            Save();
        }
    }

    /// <summary>
    /// Get selected Filter Column
    /// </summary>
    public bool NoResultAvailable
    {
        get => m_NoResultAvailable;
        set => SetAndNotify(ref m_NoResultAvailable, value);
    }

    /// <summary>
    /// Get selected Filter Column
    /// </summary>
    public bool ShowResultantCurrentErrorMessage => ResultCurrentOfAllFeedersIres > MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(SelectedTypeOfMainSwitch) && !IsResultCurrentOfAllFeederIresCalculatedByCpd;

    /// <summary>
    /// Get selected Filter Column
    /// </summary>
    public bool ShowRatedCurrentErrorMessage => RatedCurrentOfMainSwitch > MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(SelectedTypeOfMainSwitch) && !IsModeForRatedCurrentOfMainSwitchInAutomatically;

    /// <summary>
    /// Can Execute Calculate Command
    /// </summary>
    public bool CanExecuteCalculateCommand
    {
        get
        {
            // Both currents must be positive and no higher than the maximum for the selected
            // switch type. For example, a rated current of 0 disables calculation even when the
            // total is valid.
            return
                RatedCurrentOfMainSwitch > 0 &&
                RatedCurrentOfMainSwitch <= MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(SelectedTypeOfMainSwitch) &&
                ResultCurrentOfAllFeedersIres > 0 &&
                ResultCurrentOfAllFeedersIres <= MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(SelectedTypeOfMainSwitch);
        }
    }

    /// <summary>
    /// System Configuration
    /// </summary>
    public string SystemConfigurationValue => MainSwitchConfigHelper.SystemConfigurationValue(GetMainSwitchDataObj());

    /// <summary>
    /// Short Circuit Current Label 
    /// </summary>
    public string ShortCircuitCurrentLabelTextId => MainSwitchConfigHelper.ShortCircuitCurrentLabelTextId(GetMainSwitchDataObj());

    /// <summary>
    /// Mains switch current text hint
    /// </summary>
    public string SumRatedCurrentHintText
    {
        get
        {
            var headerText = string.Empty;

            // Only UL main switches get a hint text id.
            if (this.MainSwitch is IMainSwitchUl)
            {
                headerText = "SumRatedCurrentHint";
            }

            return headerText;
        }
    }

    /// <summary>
    /// Property to get the Type of Main switch value row number
    /// </summary>
    public int TypeOfMainSwitchRowNumber
    {
        get
        {
            // IEC and UL layouts swap two rows. UL shows the switch type in row 1 and the rated
            // current in row 2; other main switches get the reverse, as
            // RatedCurrentMainSwitchRowNumber mirrors.
            if (this.MainSwitch is IMainSwitchUl)
            {
                return 1;
            }

            return 2;
        }
    }

    /// <summary>
    /// Property to get the Rated Current of Main Switch value row number
    /// </summary>
    public int RatedCurrentMainSwitchRowNumber
    {
        get
        {
            if (this.MainSwitch is IMainSwitchUl)
            {
                return 2;
            }

            return 1;
        }
    }

    /// <summary>
    /// Main switch Net standard
    /// </summary>
    public NetStandard NetStandard
    {
        get
        {
            // Returns None when MainSwitch is null or neither IEC nor UL. The calculation methods
            // and SwitchTypes3LD only test for IEC, so None takes the non-IEC path there.
            if (this.MainSwitch is IMainSwitchIec)
            {
                return NetStandard.IEC;
            }

            if (this.MainSwitch is IMainSwitchUl)
            {
                return NetStandard.UL508;
            }

            return NetStandard.None;
        }
    }

    /// <summary>
    /// Failure reason for no calculation result
    /// </summary>
    public string FailureReason
    {
        get => m_FailureReason;
        set => SetAndNotify(ref m_FailureReason, value);
    }

    /// <summary>
    /// IEC entry point. The shared constructor stores the services first, then the IEC data is set
    /// before Initialize, because Update needs it to find the infeed.
    /// </summary>
    public MainSwitchConfiguratorViewModel(ICpdServiceContainer services, IReadOnlyGroup mainSwitchGroup,
            MainSwitchDataIec mainSwitchDataIec, ICpdService cpdService, ICpdStatistics statistics,
            IDisclaimerService disclaimerService,
            IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory)
        : this(services, mainSwitchGroup, cpdService, statistics, disclaimerService, graphHelper, pluginCommandFactory)
    {
        m_MainSwitchDataIec = mainSwitchDataIec;

        Initialize();
    }

    /// <summary>
    /// UL entry point, built the same way as the IEC one but storing the UL data before Initialize.
    /// </summary>
    public MainSwitchConfiguratorViewModel(ICpdServiceContainer services, IReadOnlyGroup mainSwitchGroup,
            MainSwitchDataUl mainSwitchDataUl, ICpdService cpdService, ICpdStatistics statistics,
            IDisclaimerService disclaimerService,
            IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory)
        : this(services, mainSwitchGroup, cpdService, statistics, disclaimerService, graphHelper, pluginCommandFactory)
    {
        m_MainSwitchDataUl = mainSwitchDataUl;

        Initialize();
    }

    /// <summary>
    /// Shared by both public constructors. It leaves both data fields unset, so it must be followed
    /// by setting one of them and calling Initialize; the base receives culture and session
    /// storage, or null for both when services is null.
    /// </summary>
    private MainSwitchConfiguratorViewModel(ICpdServiceContainer services, IReadOnlyGroup mainSwitchGroup,
        ICpdService cpdService, ICpdStatistics statistics,
        IDisclaimerService disclaimerService,
        IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory)
        : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
    {
        m_Services = services;
        m_CpdService = cpdService;
        m_Statistics = statistics;
        m_DisclaimerService = disclaimerService;
        m_GraphHelper = graphHelper;
        // Null when there is no CPD service; CalculatedIres then yields 0.
        m_CpdDataProvider = m_CpdService?.CpdDataProvider;
        m_PluginCommandFactory = pluginCommandFactory;
        m_MainSwitchGroup = mainSwitchGroup;

        // Gives CheckFilterLogFailureReason a log to read before any calculation has run.
        m_FilterLog = new DeviceFilterLog(PmdProductGroup.None, CurrentCulture);
    }

    public sealed override void Initialize()
    {
        // Update runs before the base initialization and fills all properties from the stored main
        // switch.
        Update();
        base.Initialize();
    }

    public void AutoCalculateResults()
    {
        // Results are cleared first, so an early return below leaves the list empty.
        ClearResults();

        var status = m_MainSwitchDevice != null
            ? m_Services?.Backend.StatusCalculationService?.GetStatus(m_MainSwitchDevice) ?? CalculationResultType.None
            : CalculationResultType.None;

        // Recalculates only when an article already exists and its calculation status is not
        // Pending. A missing device counts as status None.
        if (!ArticleExists() || status == CalculationResultType.Pending)
        {
            return;
        }

        CalculateCommandAction();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the two disablers are released here; everything else is left to the base class.
            m_SavingDisabler.Dispose();
            m_CreateMainSwitchAritcleDisabler.Dispose();
        }

        base.Dispose(disposing);
    }

    private void Update()
    {
        // Both scopes stay open for the whole reload, so setters called from here neither save nor
        // create an article device.
        using (m_CreateMainSwitchAritcleDisabler.DisableScope())
        {
            using (m_SavingDisabler.DisableScope())
            {
                if (m_MainSwitchDataIec is not null)
                {
                    UpdateIec();
                }

                if (m_MainSwitchDataUl is not null)
                {
                    UpdateUl();
                }

                // Without a main switch the method returns at once, which also skips the SLD
                // refresh at the end.
                if (MainSwitch is null)
                {
                    return;
                }

                UpdateMainSwitch();

                // Set directly because the total's setter may have returned early when the stored
                // total equals the current one.
                IsResultCurrentOfAllFeederIresWarningVisible = ResultCurrentOfAllFeedersIres < CalculatedIres;

                // Recalculation runs inside the scopes, so selecting the matching result only
                // restores the selection and creates no new article.
                AutoCalculateResults();
                // An empty property name signals that all properties changed, so every binding
                // refreshes after the reload.
                OnPropertyChanged(string.Empty);
            }
        }

        // Runs only after both scopes are disposed, and only when a main switch exists.
        SetMainSwitchSld();
    }

    private void UpdateIec()
    {
        if (m_MainSwitchDataIec is null)
        {
            return;
        }

        // The infeed is looked up from the parent of the main switch group.
        var group = m_MainSwitchGroup?.GetParent();
        m_MainSwitchDataIec.Infeed = m_MainSwitchDataIec.InfeedHelper.GetInfeedFromInfeedGroup(group!);
        if (m_MainSwitchDataIec.Infeed is null)
        {
            return;
        }

        // IkMax is converted to kA. The IEC short-circuit helper takes amperes, so the value is
        // multiplied by 1000 (25 kA becomes 25000) together with the minimum nominal voltage. The
        // helper's single-pole result becomes Ikmax1Pole.
        Ikmax3Pole = m_MainSwitchDataIec.Infeed.InfeedSettings.IkMax.AsUnit(Unit.KiloAmpere).AsDouble();

        var ik1Min = 0d;
        var iK2Eff = 0d;
        IkIec.CalculateIksAtInfeed(m_MainSwitchDataIec.Infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.AsInt(),
            Ikmax3Pole * 1000, ref ik1Min, ref iK2Eff, out _, out _);
        Ikmax1Pole = ik1Min;

        MainSwitch = m_MainSwitchDataIec.Infeed.MainSwitch;
    }

    private void UpdateUl()
    {
        if (m_MainSwitchDataUl is null)
        {
            return;
        }

        var group = m_MainSwitchGroup?.GetParent();
        m_MainSwitchDataUl.Infeed = m_MainSwitchDataUl.InfeedHelper.GetInfeedFromInfeedGroup(group);
        if (m_MainSwitchDataUl.Infeed is null)
        {
            return;
        }

        // UL data sets only the three-pole value; Ikmax1Pole keeps whatever it held before.
        Ikmax3Pole = m_MainSwitchDataUl.Infeed.InfeedSettings.IkMax.AsUnit(Unit.KiloAmpere).AsDouble();
        MainSwitch = m_MainSwitchDataUl.Infeed.MainSwitch;
    }

    private void UpdateMainSwitch()
    {
        if (MainSwitch is null)
        {
            return;
        }

        // The switch type is assigned first because later setters read it. Group box visibility,
        // the trip unit list and the current limits all depend on it.
        SelectedTypeOfMainSwitch = MainSwitch.SwitchTypeMain;
        UpdateMainSwitchRatedCurrentGroupBoxVisibility(SelectedTypeOfMainSwitch);

        SelectedSwitchType3LD = MainSwitch.SwitchType3LD;
        SelectedNumberOfPoles = MainSwitch.NumberOfPoles;
        SelectedColor3Ld = MainSwitch.OperatorColor3LD;
        // Setting the class rebuilds the trip unit list and may replace the selected trip unit, so
        // the stored trip unit is assigned after it.
        SelectedKindOfTripUnitClass3VA = MainSwitch.TripUnitClass3VA;
        SelectedTypeOfTripUnit3VA = MainSwitch.TripUnit3VA;
        // Setting these flags already copies calculated values through their setters. The explicit
        // assignments below then fix the final currents according to the flags.
        IsResultCurrentOfAllFeederIresCalculatedByCpd = MainSwitch.CalculateFeedersTotalCurrentAutomatically;
        IsModeForRatedCurrentOfMainSwitchInAutomatically = MainSwitch.CalculateMainSwitchRatedCurrentAutomatically;

        ResultCurrentOfAllFeedersIres = IsResultCurrentOfAllFeederIresCalculatedByCpd
            ? CalculatedIres
            : MainSwitch.FeedersTotalCurrent.AsDouble();

        // Uses the total just assigned, so in automatic mode the rated current equals the total.
        RatedCurrentOfMainSwitch = IsModeForRatedCurrentOfMainSwitchInAutomatically
            ? ResultCurrentOfAllFeedersIres
            : MainSwitch.MainSwitchRatedCurrent.AsDouble();

        // Breaking capacity is never below the infeed's short-circuit current. With Ikmax3Pole 25
        // and a stored 36 it stays 36; with a stored 10 it becomes 25. The one-pole value applies
        // only for a single-pole switch.
        if (SelectedNumberOfPoles is 1)
        {
            BreakingCapacityValue = Ikmax1Pole > MainSwitch.BreakingCapacity.AsDouble()
                ? Ikmax1Pole
                : MainSwitch.BreakingCapacity.AsDouble();
        }
        else
        {
            BreakingCapacityValue = Ikmax3Pole > MainSwitch.BreakingCapacity.AsDouble()
                ? Ikmax3Pole
                : MainSwitch.BreakingCapacity.AsDouble();
        }

        // Writes a raised capacity back to the main switch so the model matches the displayed
        // value.
        MainSwitch.BreakingCapacity = ValueWithUnit.Create(BreakingCapacityValue, Unit.KiloAmpere);
        // Starts from the stored device properties or a fresh instance. From here on
        // SetMainSwitchDeviceProperties is no longer a no-op.
        m_SelectedMainSwitchDeviceProperties = MainSwitch.SelectedMainSwitchDeviceProperties ?? new MainSwitchDeviceProperties();
    }

    private void SetMainSwitchSld()
    {
        // Built from the data object, the CPD service and the current main switch device, which
        // may be null.
        MainSwitchSld = MainSwitchConfigHelper.SetMainSwitchSld(GetMainSwitchDataObj(),
            m_CpdService,
            m_MainSwitchDevice);
    }

    private void NavigateToInfeedSettings()
    {
        MainSwitchConfigHelper.NavigateToInfeedSettings(m_Services, GetMainSwitchDataObj());
    }

    private void NavigateToMainCircuit()
    {
        MainSwitchConfigHelper.NavigateToMainCircuit(m_Services);
    }

    private void UpdateMainSwitchRatedCurrentGroupBoxVisibility(MainSwitchType mainSwitchType)
    {
        // The 3VA types show the 3VA settings, the 3LD types show the 3LD settings, and None hides
        // both.
        switch (mainSwitchType)
        {
            case MainSwitchType.Iec3VA:
            case MainSwitchType.Ul3VA_ITCB:
            case MainSwitchType.Ul3VA_MCS:
                GroupBox3VaConfigurationVisibility = true;
                GroupBox3LDConfigurationVisibility = false;
                break;
            case MainSwitchType.Iec3LD3:
            case MainSwitchType.Ul3LD5_MCS:
                GroupBox3VaConfigurationVisibility = false;
                GroupBox3LDConfigurationVisibility = true;
                break;
            case MainSwitchType.None:
                GroupBox3VaConfigurationVisibility = false;
                GroupBox3LDConfigurationVisibility = false;
                break;
            default:
                // Any type not listed throws, so a new MainSwitchType value must be handled in
                // this switch.
                throw new ArgumentOutOfRangeException(nameof(mainSwitchType), mainSwitchType, null);
        }
    }

    private void SelectMainSwichtFromResults(CalculationResultType status, bool noResultAvailable)
    {
        // With an existing article and a finished calculation, the result whose order number
        // matches the article's first Mlfb is selected; if none matches, the selection becomes
        // null. Otherwise the first result is selected, which outside a reload creates the
        // article. A no-result statistic is recorded when the list is empty.
        if (ArticleExists() && status != CalculationResultType.Pending)
        {
            SelectedMainSwitch =
            Results.FirstOrDefault(m =>
            m.OrderNumber == (Mlfb)m_MainSwitchDevice!.GetArticles().FirstOrDefault()?.Mlfb);
        }
        else
        {
            SelectedMainSwitch = Results.FirstOrDefault();

            RecordCalculatedMainSwitchNoResultStatistic(noResultAvailable);
        }
    }

    /// <summary>
    /// Calculates the main switches of the selected type (3LD or 3VA) for the infeed's net and selects one of them.
    /// </summary>
    private void CalculateCommandAction()
    {
        ClearResults();

        // Net properties come from the data object that matches the kind of main switch, and each
        // result view model receives them.
        ICpdElectricalNetProperties netProperties = MainSwitch is IMainSwitchIec
            ? m_MainSwitchDataIec?.Infeed?.InfeedSettings?.ElectricalNet
            : m_MainSwitchDataUl?.Infeed?.InfeedSettings?.ElectricalNet;

        // The two 3LD types use the 3LD filter; every other type, None included, goes to the 3VA
        // filter.
        if (SelectedTypeOfMainSwitch is MainSwitchType.Iec3LD3 or MainSwitchType.Ul3LD5_MCS)
        {
            Calculate3LdResults(netProperties, NetStandard);
        }
        else
        {
            Calculate3VaResults(netProperties, NetStandard);
        }

        // Status is read after the results exist and decides between re-selecting the existing
        // article and making a new choice.
        var status = m_MainSwitchDevice != null
            ? m_Services?.Backend.StatusCalculationService?.GetStatus(m_MainSwitchDevice) ?? CalculationResultType.None
            : CalculationResultType.None;
        SelectMainSwichtFromResults(status, Results.Count == 0);
    }

    private void Calculate3LdResults(ICpdElectricalNetProperties netproperties, NetStandard standard)
    {
        // Materialized once, so the filter runs a single time and the same array feeds both the
        // view models and the failure check.
        var filterResults = Calculate3LdMainSwitchMlfbs(standard == NetStandard.IEC).ToArray();
        foreach (var filterResult in filterResults)
        {
            // Each result view model gets the text provider, the popup service, the net properties
            // and the panel temperature before being initialized from its filter result.
            var vm = new MainSwitch3LdViewModel(m_CpdService?.TextProvider, m_Services?.Platform.PopupService, netproperties, TemperatureInsidePanel);
            vm.Init(filterResult);
            Results.Add(vm);
        }

        CheckFilterLogFailureReason(filterResults);
    }

    private void Calculate3VaResults(ICpdElectricalNetProperties netproperties, NetStandard standard)
    {
        var filterResults = Calculate3VaMainSwitchMlfbs(standard == NetStandard.IEC).ToArray();
        foreach (var filterResult in filterResults)
        {
            var vm = new MainSwitch3VaViewModel(m_CpdService?.TextProvider, m_Services?.Platform.PopupService, netproperties, TemperatureInsidePanel);
            vm.Init(filterResult);
            Results.Add(vm);
        }

        CheckFilterLogFailureReason(filterResults);
    }

    private void CheckFilterLogFailureReason(IEnumerable<IDeviceFilterResult> filterResults)
    {
        // A failure reason is shown only when the filter returned nothing and logged a reason.
        // Otherwise the no-result state is reset.
        if (filterResults.IsEmpty() && m_FilterLog.FailureReasons.HasFailureReason)
        {
            SetNoCalcResultAdditionalInfo(m_FilterLog);
        }
        else
        {
            NoResultAvailable = false;
        }
    }

    private void SetNoCalcResultAdditionalInfo(DeviceFilterLog log)
    {
        // Only the first logged reason is shown. A missing reason, or one of None, leaves the
        // no-result flag off.
        var noResultAdditionalInfo = log?.FailureReasons.Reasons.FirstOrDefault();
        if (noResultAdditionalInfo is null ||
            noResultAdditionalInfo.ReasonNoResult == ReasonNoResult.None ||
            noResultAdditionalInfo.ReasonNoResult == ReasonNoResult.None)
        {
            NoResultAvailable = false;
            return;
        }

        NoResultAvailable = true;
        FailureReason = noResultAdditionalInfo.ToTranslatedUIString(m_CpdService?.TextProvider);
    }

    private void ShowDisclaimer()
    {
        // Shows the disclaimer for the active standard only when results exist and it has not been
        // shown yet for that standard; IEC is checked first.
        if (Results.Any() && m_DisclaimerService != null)
        {
            if (m_MainSwitchDataIec is not null && !m_DisclaimerService.WasDisclaimerShownIec)
            {
                m_DisclaimerService.ShowDisclaimerForIec();
            }
            else if (m_MainSwitchDataUl is not null && !m_DisclaimerService.WasDisclaimerShownUl)
            {
                m_DisclaimerService.ShowDisclaimerForUl();
            }
        }
    }

    private IEnumerable<IDeviceFilterResult> Calculate3LdMainSwitchMlfbs(bool isIec)
    {
        MainSwitch3LDFilterInputArgs filterArgs;
        if (isIec)
        {
            // IEC takes the nominal voltage as an integer; UL wraps the net's nominal voltage
            // object directly.
            filterArgs = new MainSwitch3LDFilterInputArgs
            {
                Voltage = new IecNetVoltage(MainSwitchConfigHelper.GetNominalVoltageAsInt(GetMainSwitchDataObj())),
            };
        }
        else
        {
            filterArgs = new MainSwitch3LDFilterInputArgs
            {
                Voltage = new UlNetVoltage(m_MainSwitchDataUl!.Infeed!.InfeedSettings.ElectricalNet.NominalVoltage),
            };
        }

        var ik1Min = 0d;
        var iK2Eff = 0d;
        // The IEC short-circuit helper runs for UL nets too. Ikmax3Pole is in kA and is scaled by
        // 1000 both for the helper and for the filter, so 25 kA gives 25000.
        IkIec.CalculateIksAtInfeed(MainSwitchConfigHelper.GetNominalVoltageAsInt(GetMainSwitchDataObj()),
            Ikmax3Pole * 1000, ref ik1Min, ref iK2Eff, out _, out _);

        filterArgs.RatedCurrent = RatedCurrentOfMainSwitch;
        filterArgs.Ikmax3Pole = Ikmax3Pole * 1000;
        filterArgs.Ikmax1Pole = ik1Min * 1000;
        filterArgs.TemperatureInsidePanel = TemperatureInsidePanel;

        // The GUI offers 3 and 4 poles. A count of 1 maps to One, and any other count, such as 0
        // before loading, maps to None.
        switch (SelectedNumberOfPoles)
        {
            case 1:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.One;
                break;
            case 3:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.Three;
                break;
            case 4:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.Four;
                break;
            default:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.None;
                break;
        }

        filterArgs.Color = SelectedColor3Ld;
        filterArgs.SwitchType = SelectedSwitchType3LD;

        MainSwitch3LDFilter filter;
        if (isIec)
        {
            filterArgs.Standard = NetStandard.IEC;
            filter = new IecMainSwitch3LDFilter
            {
                Services = m_Services.Backend,
            };
        }
        else
        {
            filterArgs.Standard = NetStandard.UL508;
            // UL nets whose in-cabinet standard is anything other than UL508 are filtered as CSA.
            if (m_MainSwitchDataUl!.Infeed!.InfeedSettings.ElectricalNet.ElectricalStandardInsideCabinet != Standard.UL508)
            {
                filterArgs.Standard = NetStandard.CSA;
            }

            filter = new UlMainSwitch3LDFilter
            {
                Services = m_Services.Backend,
            };
        }

        // The filter hands back its log through the out parameter, and that log is what the debug
        // info and the later failure check read.
        m_FilterLog = new DeviceFilterLog(PmdProductGroup.None, CurrentCulture);
        var results = filter.SelectDevice(filterArgs, m_Services.Backend.CultureProvider.GetCurrentCulture(),
            out m_FilterLog);

        DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);

        return results;
    }

    private IEnumerable<IDeviceFilterResult> Calculate3VaMainSwitchMlfbs(bool isIec)
    {
        MainSwitch3VAFilterInputArgs filterArgs;
        if (isIec)
        {
            filterArgs = new MainSwitch3VAFilterInputArgs
            {
                Voltage = new IecNetVoltage(MainSwitchConfigHelper.GetNominalVoltageAsInt(GetMainSwitchDataObj())),
                Standard = NetStandard.IEC,
            };
        }
        else
        {
            filterArgs = new MainSwitch3VAFilterInputArgs
            {
                Voltage = new UlNetVoltage(m_MainSwitchDataUl!.Infeed!.InfeedSettings.ElectricalNet.NominalVoltage),
            };

            filterArgs.Standard = NetStandard.UL508;
            if (m_MainSwitchDataUl!.Infeed!.InfeedSettings.ElectricalNet.ElectricalStandardInsideCabinet != Standard.UL508)
            {
                filterArgs.Standard = NetStandard.CSA;
            }
        }

        filterArgs.RatedCurrent = RatedCurrentOfMainSwitch;
        // The filter receives the larger of short-circuit current and required breaking capacity,
        // scaled by 1000. Ikmax3Pole 25 with breaking capacity 36 gives 36000, so only devices
        // meeting the requested capacity are candidates.
        filterArgs.Ikmax3Pole = 1000 * (Ikmax3Pole >= BreakingCapacityValue ? Ikmax3Pole : BreakingCapacityValue);
        filterArgs.Ikmax1Pole = 1000 * (Ikmax1Pole >= BreakingCapacityValue ? Ikmax1Pole : BreakingCapacityValue);
        filterArgs.TemperatureInsidePanel = TemperatureInsidePanel;

        switch (SelectedNumberOfPoles)
        {
            case 1:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.One;
                break;
            case 3:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.Three;
                break;
            case 4:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.Four;
                break;
            default:
                filterArgs.Poles = Siemens.Dalrilin.CPD.Common.Poles.None;
                break;
        }

        // The 3VA filter takes the trip unit where the 3LD filter takes color and switch function.
        filterArgs.TripUnit = SelectedTypeOfTripUnit3VA;

        MainSwitch3VAFilter filter;
        if (isIec)
        {
            filter = new IecMainSwitch3VAFilter
            {
                Services = m_Services.Backend,
            };
        }
        else
        {
            filter = new UlMainSwitch3VAFilter
            {
                Services = m_Services.Backend,
            };
        }

        m_FilterLog = new DeviceFilterLog(PmdProductGroup.None, CurrentCulture);
        var results = filter.SelectDevice(filterArgs, m_Services.Backend.CultureProvider.GetCurrentCulture(),
            out m_FilterLog);

        DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);

        return results;
    }

    private bool ArticleExists()
    {
        // A null device falls through to false; otherwise the result is true when the device has
        // at least one article.
        return !m_MainSwitchDevice?.GetArticles().IsNullOrEmpty() ?? false;
    }

    // Signal: MainSwitchSelected
    // Triggered when: the selected main switch needs to be remembered in the graph
    private void OnDifferentMainSwitchSelected(MainSwitchViewModel selectedResult)
    {
        // Nothing is created during Update, while the disabler is held, or when the selection was
        // cleared, as happens after removal.
        if (m_CreateMainSwitchAritcleDisabler.IsDisabled || selectedResult is null)
        {
            return;
        }

        // The article is created inside a graph command labelled MainSwitchSelected. Afterwards
        // the selection is recorded in the statistics for the active standard.
        m_PluginCommandFactory.Execute(graph =>
        {
            CreateMainSwitchArticleDevice(graph, selectedResult);
        }, "MainSwitchSelected");

        if (this.MainSwitch is IMainSwitchIec mainSwitchIec)
        {
            m_Statistics.RecordMainSwitchSelected(mainSwitchIec, m_MainSwitchDataIec.Infeed!.InfeedSettings);
        }
        else if (this.MainSwitch is IMainSwitchUl mainSwitchUl)
        {
            m_Statistics.RecordMainSwitchSelected(mainSwitchUl, m_MainSwitchDataUl.Infeed!.InfeedSettings);
        }
    }

    private void RemoveMainSwitchDevice()
    {
        // Removal and saving happen in one graph command. Clearing the selection afterwards
        // creates no new article, because OnDifferentMainSwitchSelected ignores a null selection.
        m_PluginCommandFactory.Execute(graph =>
        {
            if (this.MainSwitch is IMainSwitchIec mswitchs)
            {
                m_MainSwitchDataIec!.MainSwitchRepository.RemoveMainSwitchArticle(mswitchs, graph);
            }
            else if (this.MainSwitch is IMainSwitchUl mainSwitchUl)
            {
                m_MainSwitchDataUl!.MainSwitchRepository.RemoveMainSwitchArticle(mainSwitchUl, graph);
            }

            SaveInternal(graph);
        }, "RemoveDevice");

        SelectedMainSwitch = null;
        ClearResults();
    }

    public void OnChange(GraphChangeSet changes)
    {
        // Undo or redo can change any stored value, so the whole page is reloaded.
        if (m_GraphHelper.IsUndoOrRedo(changes))
        {
            Update();
            return;
        }

        // After removals in this group the page reloads only when no main switch device remains.
        // Removing other devices leaves the view as it is.
        if (m_GraphHelper.AreRemovedDevicesInGroup(changes, m_MainSwitchGroup))
        {
            if (m_MainSwitchDevice is null)
            {
                Update();
            }
        }
    }

    private void CreateMainSwitchArticleDevice(IGraph graph, MainSwitchViewModel selectedResult)
    {
        if (this.MainSwitch is IMainSwitchIec mswitchs)
        {
            // The new article device also stores the order numbers of all current results under
            // MlfbResults, joined by semicolons. Three results give three order numbers separated
            // by two semicolons.
            m_MainSwitchDataIec!.MainSwitchRepository.CreateMainSwitchArticleDevice(
                    mswitchs, (string)selectedResult.OrderNumber, graph)
                .SetProperty(Constants.MlfbResults,
                    string.Join(';', Results.Select(r => r.OrderNumber)));
        }
        else if (this.MainSwitch is IMainSwitchUl mainSwitchUl)
        {
            m_MainSwitchDataUl!.MainSwitchRepository.CreateMainSwitchArticleDevice(
                    mainSwitchUl, (string)selectedResult.OrderNumber, graph)
                .SetProperty(Constants.MlfbResults,
                    string.Join(';', Results.Select(r => r.OrderNumber)));
        }

        // Saving in the same graph command persists the model together with the device properties
        // of the new selection.
        SaveInternal(graph);
    }

    private void SetRequiredMaximumLineSideFuse(MainSwitchViewModel selectedMainSwitch)
    {
        if (selectedMainSwitch is MainSwitch3LdViewModel mainSwitch3Ld)
        {
            RequiredMaximumLineSideFuse = mainSwitch3Ld.RequiredMaximumLineSideFuse;
            OnPropertyChanged(nameof(RequiredMaximumLineSideFuseVisibility));
        }
    }

    private void SetTripUnits3VAFromKindOfTriUnit()
    {
        using (m_SavingDisabler.DisableScope())
        {
            // Available trip units depend on class and switch type. For IEC switches ETU345 is
            // removed once the feeder total exceeds 160 A: a total of 160 keeps it, 161 drops it.
            var tripUnit = MainSwitchHelpers.Get3VaTripUnits(SelectedKindOfTripUnitClass3VA, SelectedTypeOfMainSwitch);
            IReadOnlyList<TripUnit3VA> exceptedTripUnits = tripUnit;
            if (this.MainSwitch is IMainSwitchIec && ResultCurrentOfAllFeedersIres > 160)
            {
                exceptedTripUnits = tripUnit.ExceptItem(TripUnit3VA.ETU345).ToArray();
            }

            TypesOfTripUnit3VA = exceptedTripUnits
                .Select(type => new TripUnit3VAViewModel(type))
                .ToArray();

            // A selection that is no longer offered is replaced by the first allowed trip unit, or
            // by the default value when the list is empty. Otherwise a notification re-syncs the
            // selection with the new list.
            if (!exceptedTripUnits.Contains(SelectedTypeOfTripUnit3VA))
            {
                SelectedTypeOfTripUnit3VA = exceptedTripUnits.FirstOrDefault();
            }
            else
            {
                OnPropertyChanged(nameof(SelectedTypeOfTripUnit3VA));
            }
        }
    }

    private void ClearResults()
    {
        // Runs inside the saving scope so the property changes raised here cause no save of their
        // own. SelectedMainSwitch is left untouched, and device properties are derived from it
        // again.
        using (m_SavingDisabler.DisableScope())
        {
            Results.Clear();
            NoResultAvailable = false;
            FailureReason = string.Empty;
            SetMainSwitchDeviceProperties();

            OnPropertyChanged(nameof(ResultsAvailable));
        }
    }

    private void SetMainSwitchDeviceProperties()
    {
        // No-op until UpdateMainSwitch has set the field. Without a selection, a fresh empty
        // instance is kept locally; with one, the derived properties are also written to the main
        // switch.
        if (m_SelectedMainSwitchDeviceProperties is null)
        {
            return;
        }

        if (SelectedMainSwitch is null)
        {
            m_SelectedMainSwitchDeviceProperties = new MainSwitchDeviceProperties();
            return;
        }

        m_SelectedMainSwitchDeviceProperties = SelectedMainSwitch.CreateMainSwitchDeviceProperties();
        this.MainSwitch!.SelectedMainSwitchDeviceProperties = m_SelectedMainSwitchDeviceProperties;
    }

    private bool IsMainSwitchWarningTextVisible()
    {
        if (m_MainSwitchDataIec is not null)
        {
            // True when the rated current or the nominal voltage exceeds the 3LD limits for the
            // standard in use. IEC is checked first, and false is returned when there is no data
            // object.
            return RatedCurrentOfMainSwitch > DeviceData3LD.MaximumRatedCurrentIec
                   || MainSwitchConfigHelper.GetNominalVoltageAsInt(GetMainSwitchDataObj()) > DeviceData3LD.MaximumVoltageIec;
        }

        if (m_MainSwitchDataUl is not null)
        {
            return RatedCurrentOfMainSwitch > DeviceData3LD.MaximumRatedCurrentUl
                   || MainSwitchConfigHelper.GetNominalVoltageAsInt(GetMainSwitchDataObj()) > DeviceData3LD.MaximumVoltageUl;
        }

        return false;
    }

    private void UpdateMainSwitchModelProperties(IMainSwitch mainSwitch)
    {
        // Only a MainSwitchModel receives the values; any other IMainSwitch goes to the repository
        // unchanged.
        if (mainSwitch is not MainSwitchModel model)
        {
            return;
        }

        model.CalculateFeedersTotalCurrentAutomatically = IsResultCurrentOfAllFeederIresCalculatedByCpd;
        model.CalculateMainSwitchRatedCurrentAutomatically = IsModeForRatedCurrentOfMainSwitchInAutomatically;
        // Currents are stored in amperes and the breaking capacity in kA.
        model.FeedersTotalCurrent = ResultCurrentOfAllFeedersIres.As(Unit.Ampere);
        model.MainSwitchRatedCurrent = RatedCurrentOfMainSwitch.As(Unit.Ampere);
        model.NumberOfPoles = SelectedNumberOfPoles;
        model.SwitchType3LD = SelectedSwitchType3LD;
        model.SwitchTypeMain = SelectedTypeOfMainSwitch;
        model.TripUnit3VA = SelectedTypeOfTripUnit3VA;
        model.TripUnitClass3VA = SelectedKindOfTripUnitClass3VA;
        model.OperatorColor3LD = SelectedColor3Ld;
        model.BreakingCapacity = ValueWithUnit.Create(m_BreakingCapacityValue, Unit.KiloAmpere);
        // Device properties are refreshed from the current selection before being copied to the
        // model.
        SetMainSwitchDeviceProperties();
        model.SelectedMainSwitchDeviceProperties = m_SelectedMainSwitchDeviceProperties;
    }

    private IEnumerable<MainSwitchType> GetTypeOfMainSwitch()
    {
        // IEC data takes precedence; without any data object no switch types are offered.
        if (m_MainSwitchDataIec is not null)
        {
            return GetTypeOfMainSwitchIec();
        }

        if (m_MainSwitchDataUl is not null)
        {
            return GetTypeOfMainSwitchUl();
        }

        return Enumerable.Empty<MainSwitchType>();
    }

    private IEnumerable<MainSwitchType> GetTypeOfMainSwitchIec()
    {
        // When the 3LD limits are exceeded, the 3LD type is removed from the choice. For example,
        // a rated current above the IEC 3LD maximum leaves only the other IEC types.
        if (!TypeOfMainSwitchWarningTextVisibility)
        {
            return AvailableInGui.MainSwitchTypeIecInGui;
        }

        return AvailableInGui.MainSwitchTypeIecInGui.Except(
            new[] { MainSwitchType.Iec3LD3 });
    }

    private IEnumerable<MainSwitchType> GetTypeOfMainSwitchUl()
    {
        if (!TypeOfMainSwitchWarningTextVisibility)
        {
            return AvailableInGui.MainSwitchTypeUlInGui;
        }

        return AvailableInGui.MainSwitchTypeUlInGui.Except(
            new[] { MainSwitchType.Ul3LD5_MCS });
    }

    private void RecordCalculatedMainSwitchNoResultStatistic(bool noResultAvailable)
    {
        // Recorded only when no result was found. The IEC branch returns after recording, so at
        // most one statistic is written per call.
        if (noResultAvailable)
        {
            if (this.MainSwitch is IMainSwitchIec mainSwitchIec)
            {
                m_Statistics.RecordCalculatedMainSwitchNoResult(
                    mainSwitchIec, m_MainSwitchDataIec.Infeed!.InfeedSettings);
                return;
            }
        }

        if (noResultAvailable)
        {
            if (this.MainSwitch is IMainSwitchUl mainSwitchUl)
            {
                m_Statistics.RecordCalculatedMainSwitchNoResult(
                    mainSwitchUl, m_MainSwitchDataUl.Infeed!.InfeedSettings);
            }
        }
    }

    private MainSwitchData? GetMainSwitchDataObj()
    {
        // IEC data takes precedence; null is returned when neither is set and is passed on as is
        // to the helper methods.
        if (m_MainSwitchDataIec is not null)
        {
            return m_MainSwitchDataIec;
        }

        if (m_MainSwitchDataUl is not null)
        {
            return m_MainSwitchDataUl;
        }

        return null;
    }
    /// <summary>
    /// When saving is not suppressed, runs SaveInternal in a graph command named MainSwitchChanged,
    /// then rebuilds the SLD from the saved values.
    /// </summary>
    public override void Save()
    {
        if (m_SavingDisabler.IsEnabled)
        {
            m_PluginCommandFactory?.Execute(SaveInternal, "MainSwitchChanged");
            SetMainSwitchSld();
        }
    }

    public void SaveInternal(IGraph graph)
    {
        // Checked again because SaveInternal is also called directly from the article creation and
        // removal commands.
        if (m_SavingDisabler.IsDisabled)
        {
            return;
        }
        if (this.MainSwitch is IMainSwitchIec mainSwitchIec)
        {
            // The model is first updated from the view state, then saved through the repository of
            // the matching standard.
            UpdateMainSwitchModelProperties(mainSwitchIec);
            m_MainSwitchDataIec!.MainSwitchRepository.SaveMainSwitch(mainSwitchIec, graph);
        }
        else if (this.MainSwitch is IMainSwitchUl mainSwitchUl)
        {
            UpdateMainSwitchModelProperties(mainSwitchUl);
            m_MainSwitchDataUl!.MainSwitchRepository.SaveMainSwitch(mainSwitchUl, graph);
        }
    }
}
