/*
 * Drives a guided setup made of five tiles: create an infeed, configure its load feeders,
 * configure a PLC, generate a report and check the order list. Each tile click runs through
 * ExecuteSingleEntryAction, so only one tile action runs at a time. Creating an infeed sets
 * Infeed, and PostInfeedCreationActions then enables the other tiles. Clearing Infeed or calling
 * EnableCpdAssistant resets every tile. The load feeder tile is rebuilt by the IEC or UL status
 * method, depending on the infeed type, and a language change reloads all tile texts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.Shared;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.CpdAssistant.Model;

public class CpdAssistant : ICpdAssistant
{
    /// <summary>
    /// Passed as the caller name to every infeed creation call and every add-feeder dialog call
    /// made here.
    /// </summary>
    private const string m_StrCpdAssistant = "CPD Assistant";

    private readonly ICpdStatistics m_Statistics;
    private readonly PluginSubModule m_McvModule;

    /// <summary>
    /// Device created by the PLC tile and kept so later clicks reuse it. A reset clears it once it
    /// is no longer in the graph.
    /// </summary>
    private IDevice? m_PlantConfigurationDevice;
    private InfeedBaseModel? m_Infeed;
    /// <summary>
    /// Translator for an empty text, held so that its PropertyChanged event can trigger
    /// OnLanguageChanged. It stays null when no service container is given.
    /// </summary>
    private readonly IProgramText? m_TextUpdaterPseudoText;
    /// <summary>
    /// Decides between IEC and UL when the create-infeed tile is clicked. The constructor sets it
    /// to true.
    /// </summary>
    public bool IsIecSelected { get; set; }

    public ICpdServiceContainer ServiceContainer { get; set; }

    public IReadOnlyGraph Graph => ServiceContainer.Backend.Graph;

    public InfeedBaseModel? Infeed
    {
        get => m_Infeed;
        // Setting null resets all tiles. Setting a non-null infeed only stores it, so enabling the
        // other tiles is left to PostInfeedCreationActions.
        set
        {
            m_Infeed = value;
            if (m_Infeed == null)
            {
                ResetCpdAssistant();
            }
        }
    }

    public ICpdAssistantTile CreateInfeedTile { get; set; }
    public ICpdAssistantTile ConfigureLoadFeederTile { get; set; }
    public ICpdAssistantTile ConfigurePlcTile { get; set; }
    public ICpdAssistantTile GenerateReportTile { get; set; }
    public ICpdAssistantTile CheckOrderListTile { get; set; }

    public ICommand NavigateToMainCircuitViewCommand { get; private set; }

    public ILoadValidator LoadValidator { get; }

    public INavigator Navigator { get; }

    public ITextProvider TextProvider { get; }

    public ICpdDataProvider CpdDataProvider { get; }
    public IInfeedIecHelper InfeedIecHelper { get; }
    public IInfeedUlHelper InfeedUlHelper { get; }

    /// <summary>
    /// Guards tile click actions, so a click that arrives while another action is running is
    /// dropped.
    /// </summary>
    private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new ConcurrentSingleEntryScope();

    public CpdAssistant(
        ICpdServiceContainer serviceContainer,
        ITextProvider textProvider,
        ICpdDataProvider cpdDataProvider,
        ILoadValidator loadValidator,
        INavigator navigator,
        IInfeedIecHelper infeedIecHelper,
        IInfeedUlHelper infeedUlHelper,
        ICpdStatistics statistics,
        PluginSubModule mcvModule)
    {
        IsIecSelected = true;
            
        ServiceContainer = serviceContainer;
        TextProvider = textProvider;
        CpdDataProvider = cpdDataProvider;
        LoadValidator = loadValidator;
        Navigator = navigator;
        InfeedIecHelper = infeedIecHelper;
        InfeedUlHelper = infeedUlHelper;
        m_Statistics = statistics;
        m_McvModule = mcvModule;

        // Tiles are built after TextProvider is assigned, because their texts come from it. They
        // are built before the language handler is attached, because ReloadText writes to every
        // tile.
        InitilizeTiles();

        // With a null service container, no translator is created and language changes are not
        // followed.
        m_TextUpdaterPseudoText = serviceContainer?.Backend.TranslatorFactory.ForText(string.Empty);
        if (m_TextUpdaterPseudoText != null)
        {
            m_TextUpdaterPseudoText.PropertyChanged += OnLanguageChanged;
        }
    }

    /// <summary>
    /// If any feeder is invalid, the tile shows a warning naming that feeder, and clicking
    /// navigates to it. Otherwise the status is Success when feeders exist and None when the list
    /// is empty, and clicking opens the add-feeder dialog and then refreshes the tile. Nothing
    /// changes when the helper returns no infeed or no feeder list.
    /// </summary>
    public void UpdateIecLoadFeederStatus(object sender, EventArgs e)
    {
        var infeedIecModel = InfeedIecHelper.GetInfeedFromInfeedGroup((Infeed as InfeedIecModel)?.Group);
        if (infeedIecModel?.LoadFeeders == null)
            return;

        var anyLoadFeederIsSet = infeedIecModel.LoadFeeders.Any();
        // Only the first invalid feeder in list order is reported. With feeders A (valid), B and C
        // (both invalid), the title names B.
        var firstNotValidLoadFeeder = infeedIecModel.LoadFeeders.FirstOrDefault(loadFeeder =>IsLoadFeederNotValid(loadFeeder));

        if (firstNotValidLoadFeeder != null)
        {
            ConfigureLoadFeederTile.Status = Status.Warning;
            ConfigureLoadFeederTile.Title = TextProvider.GetText("Configure_Parameter", firstNotValidLoadFeeder.LoadFeederName);
            ConfigureLoadFeederTile.Information = TextProvider.GetText("CpdAssistant_ConfigureLoadFeederTile_Information");
            ConfigureLoadFeederTile.OnClickCommandAction = () => ExecuteSingleEntryAction(NavigateToLoadFeederAction(firstNotValidLoadFeeder, "IEC"));
        }
        else
        {
            ConfigureLoadFeederTile.Status = anyLoadFeederIsSet ? Status.Success : Status.None;
            ConfigureLoadFeederTile.Title = TextProvider.GetText("AddNewLoadFeederProjectTreeCommandName");
            ConfigureLoadFeederTile.Information = TextProvider.GetText("CpdAssistant_AddLoadFeederTile_Information");
            ConfigureLoadFeederTile.OnClickCommandAction = () => ExecuteSingleEntryAction(() =>
            {
                InfeedIecHelper.ShowAddFeederDialog(Infeed.Group, m_StrCpdAssistant, null);
                UpdateIecLoadFeederStatus(null, EventArgs.Empty);
                m_Statistics.RecordCpdAssistantAction(nameof(ConfigureLoadFeederTile), Infeed.Standard.ToString());
            });
        }
    }

    /// <summary>
    /// A feeder is invalid when it is a user-defined load missing mandatory properties, or when it
    /// has a Feeder that is missing devices or whose control device status is not OK. A feeder that
    /// is not user-defined and has no Feeder counts as valid.
    /// </summary>
    private bool IsLoadFeederNotValid(LoadFeederModelBase loadFeederIecModel)
        => ((loadFeederIecModel.IsUserDefinedLoad && !LoadValidator.AreMandatoryPropertiesSet(loadFeederIecModel.ElectricalLoad))
            || (loadFeederIecModel.Feeder != null && (CpdDataProvider.HasFeederMissingDevices(loadFeederIecModel.Feeder) || !loadFeederIecModel.IsControlDeviceStatusOk)));

    /// <summary>
    /// Records the action, then opens the electrical load if its mandatory properties are missing,
    /// and otherwise opens the Feeder. If the load is complete and there is no Feeder, nothing
    /// opens. The check ignores IsUserDefinedLoad, so a feeder flagged only for missing devices
    /// still opens its load first when that load lacks properties.
    /// </summary>
    private Action NavigateToLoadFeederAction(LoadFeederModelBase loadFeederModel, string standard) =>
        () =>
        {
            m_Statistics.RecordCpdAssistantAction(nameof(ConfigureLoadFeederTile), standard);

            if (!LoadValidator.AreMandatoryPropertiesSet(loadFeederModel.ElectricalLoad))
            {
                Navigator.Navigate(loadFeederModel.ElectricalLoad);
            }
            else
            {
                if (loadFeederModel.Feeder != null)
                {
                    Navigator.Navigate(loadFeederModel.Feeder);
                }
            }
        };

    /// <summary>
    /// UL counterpart of UpdateIecLoadFeederStatus: it uses the UL helper and records the standard
    /// as UL.
    /// </summary>
    public void UpdateUlLoadFeederStatus(object sender, EventArgs e)
    {
        var infeedIecModel = InfeedUlHelper.GetInfeedFromInfeedGroup((Infeed as InfeedUlModel)?.Group);
        if (infeedIecModel?.LoadFeeders == null)
            return;

        var anyLoadFeederIsSet = infeedIecModel.LoadFeeders.Any();
        var firstNotValidLoadFeeder = infeedIecModel.LoadFeeders.FirstOrDefault(loadFeeder => IsLoadFeederNotValid(loadFeeder));

        if (firstNotValidLoadFeeder != null)
        {
            ConfigureLoadFeederTile.Status = Status.Warning;
            ConfigureLoadFeederTile.Title = TextProvider.GetText("Configure_Parameter", firstNotValidLoadFeeder.LoadFeederName);
            ConfigureLoadFeederTile.Information = TextProvider.GetText("CpdAssistant_ConfigureLoadFeederTile_Information");
            ConfigureLoadFeederTile.OnClickCommandAction = () => ExecuteSingleEntryAction(NavigateToLoadFeederAction(firstNotValidLoadFeeder, "UL"));
        }
        else
        {
            ConfigureLoadFeederTile.Status = anyLoadFeederIsSet ? Status.Success : Status.None;
            ConfigureLoadFeederTile.Title = TextProvider.GetText("AddNewLoadFeederProjectTreeCommandName");
            ConfigureLoadFeederTile.Information = TextProvider.GetText("CpdAssistant_AddLoadFeederTile_Information");
            ConfigureLoadFeederTile.OnClickCommandAction = () => ExecuteSingleEntryAction(() =>
            {
                InfeedUlHelper.ShowAddFeederDialog(Infeed.Group, m_StrCpdAssistant, null);
                UpdateUlLoadFeederStatus(null, EventArgs.Empty);
                m_Statistics.RecordCpdAssistantAction(nameof(ConfigureLoadFeederTile), Infeed.Standard.ToString());
            });
        }
    }

    /// <summary>
    /// Only the create-infeed tile starts enabled. The load feeder tile gets no click action here
    /// and receives one from the IEC or UL status method.
    /// </summary>
    private void InitilizeTiles()
    {
        NavigateToMainCircuitViewCommand = new DelegateCommand(() => ServiceContainer.Platform.NavigationService.Navigate(m_McvModule));

        CreateInfeedTile = new CpdAssistantTile
        {
            Title = TextProvider.GetText("CpdAssistant_CreateInfeedTile_Title"),
            Information = TextProvider.GetText("CpdAssistant_CreateInfeedTile_Information"),
            IsEnabled = true,
            OnClickCommandAction = () => ExecuteSingleEntryAction(() => 
            {
                // The helper is chosen by IsIecSelected at click time. Assigning Infeed goes
                // through the setter, so a null result resets the tiles before
                // PostInfeedCreationActions marks the error.
                if (IsIecSelected)
                {
                    Infeed = InfeedIecHelper.CreateNewInfeed(Graph.GetProject(), m_StrCpdAssistant);
                }
                else
                {
                    Infeed = InfeedUlHelper.CreateNewInfeed(Graph.GetProject(), m_StrCpdAssistant);
                }
                PostInfeedCreationActions(IsIecSelected);
                
            })
        };

        ConfigureLoadFeederTile = new CpdAssistantTile
        {
            Title = TextProvider.GetText("AddNewLoadFeederProjectTreeCommandName"),
            Information = TextProvider.GetText("CpdAssistant_AddLoadFeederTile_Information"),
            IsEnabled = false
        };

        ConfigurePlcTile = new CpdAssistantTile
        {
            Title = TextProvider.GetText("CpdAssistant_ConfigurePlcTile_Title"),
            Information = TextProvider.GetText("CpdAssistant_ConfigurePlcTile_Information"),
            IsEnabled = false,
            OnClickCommandAction = () => ExecuteSingleEntryAction(() =>
            {
                var referencedDevice = false;
                foreach (IReadOnlyDevice readOnlyDevice in Graph.GetDevices())
                {
                    if (m_PlantConfigurationDevice != null && readOnlyDevice.Id == m_PlantConfigurationDevice.Id)
                    {
                        referencedDevice = true;
                    }
                }

                // Creates a new device when none was remembered or when the remembered one is no
                // longer in the graph.
                if (!referencedDevice)
                {
                    m_PlantConfigurationDevice = InfeedIecHelper.CreatePlantConfigurationDevice(ServiceContainer, Graph.GetProject(),
                        TextProvider.GetText("Cpd_PlantConfiguration"));
                }

                ServiceContainer.Platform.NavigationService.Navigate(m_PlantConfigurationDevice);

                ConfigurePlcTile.Status = Status.Success;
                m_Statistics.RecordCpdAssistantAction(nameof(ConfigurePlcTile));
            })
        };

        GenerateReportTile = new CpdAssistantTile
        {
            Title = TextProvider.GetText("CpdAssistant_GenerateReportTile_Title"),
            Information = TextProvider.GetText("CpdAssistant_GenerateReportTile_Information"),
            IsEnabled = false,
            OnClickCommandAction = () => ExecuteSingleEntryAction(() =>
            {
                // Success is set only after the report call returns. If the call throws, the
                // status stays unchanged and ExecuteSingleEntryAction still releases its guard.
                ServiceContainer.Backend.Reporting.CreateProjectReport(Graph.GetProject());
                GenerateReportTile.Status = Status.Success;
                m_Statistics.RecordCpdAssistantAction(nameof(GenerateReportTile));
            })
        };

        CheckOrderListTile = new CpdAssistantTile
        {
            Title = TextProvider.GetText("CpdAssistant_CheckOrderListTile_Title"),
            Information = TextProvider.GetText("CpdAssistant_CheckOrderListTile_Information"),
            IsEnabled = false,
            OnClickCommandAction = () => ExecuteSingleEntryAction(() =>
            {
                ServiceContainer.Platform.NavigationService.Navigate(Cyravex.Plugin.ProgramModule.OrderList);
                CheckOrderListTile.Status = Status.Success;
                m_Statistics.RecordCpdAssistantAction(nameof(CheckOrderListTile));
            })
        };
    }

    /// <summary>
    /// Any infeed that is not an IEC model, including null, takes the UL path.
    /// </summary>
    public void UpdateLoadFeederStatus()
    {
        if (Infeed is InfeedIecModel)
        {
            UpdateIecLoadFeederStatus(null, EventArgs.Empty);
        }
        else
        {
            UpdateUlLoadFeederStatus(null, EventArgs.Empty);
        }
    }

    private void OnLanguageChanged(object sender, PropertyChangedEventArgs e)
    {
        ReloadText();
    }

    /// <summary>
    /// ResetCpdAssistant turns the create-infeed tile on, so enable is applied afterwards and
    /// decides the final state.
    /// </summary>
    public void EnableCpdAssistant(bool enable)
    {
        ResetCpdAssistant();
        CreateInfeedTile.IsEnabled = enable;
    }

    /// <summary>
    /// ReloadText runs first because it ends with UpdateLoadFeederStatus, which may set the load
    /// feeder tile's status. The None statuses set afterwards overwrite that status, but the title
    /// and click action it assigned remain.
    /// </summary>
    private void ResetCpdAssistant()
    {
        // Use to update text in case of language change
        ReloadText();

        // Infeed Tile
        CreateInfeedTile.Status = Status.None;
        CreateInfeedTile.IsEnabled = true;

        // ConfigureLoadFeeder Tile
        ConfigureLoadFeederTile.Status = Status.None;
        ConfigureLoadFeederTile.IsEnabled = false;

        // Plc Tile
        if ((m_PlantConfigurationDevice != null) && Graph.GetDevices().All(readOnlyDevice => readOnlyDevice.Id != m_PlantConfigurationDevice.Id))
        {
            // The device is forgotten only when it is missing from the graph, so the PLC tile
            // creates a new one on its next click. A device still present is kept.
            m_PlantConfigurationDevice = null;
        }

        ConfigurePlcTile.Status = Status.None;
        ConfigurePlcTile.IsEnabled = false;

        // GenerateReport Tile
        GenerateReportTile.Status = Status.None;
        GenerateReportTile.IsEnabled = false;

        // MTS-OrderList Tile
        CheckOrderListTile.Status = Status.None;
        CheckOrderListTile.IsEnabled = false;
    }

    /// <summary>
    /// Restores the default texts, then calls UpdateLoadFeederStatus last. If a feeder is invalid,
    /// that call replaces the load feeder tile's title with one naming the feeder.
    /// </summary>
    private void ReloadText()
    {
        CreateInfeedTile.Title = TextProvider.GetText("CpdAssistant_CreateInfeedTile_Title");
        CreateInfeedTile.Information = TextProvider.GetText("CpdAssistant_CreateInfeedTile_Information");

        ConfigureLoadFeederTile.Title = TextProvider.GetText("AddNewLoadFeederProjectTreeCommandName");
        ConfigureLoadFeederTile.Information = TextProvider.GetText("CpdAssistant_AddLoadFeederTile_Information");

        ConfigurePlcTile.Title = TextProvider.GetText("CpdAssistant_ConfigurePlcTile_Title");
        ConfigurePlcTile.Information = TextProvider.GetText("CpdAssistant_ConfigurePlcTile_Information");

        GenerateReportTile.Title = TextProvider.GetText("CpdAssistant_GenerateReportTile_Title");
        GenerateReportTile.Information = TextProvider.GetText("CpdAssistant_GenerateReportTile_Information");

        CheckOrderListTile.Title = TextProvider.GetText("CpdAssistant_CheckOrderListTile_Title");
        CheckOrderListTile.Information = TextProvider.GetText("CpdAssistant_CheckOrderListTile_Information");

        UpdateLoadFeederStatus();
    }

    /// <summary>
    /// With no infeed, the create tile shows Error and the other tiles keep their state.
    /// </summary>
    private void PostInfeedCreationActions(bool isIecSelected)
    {
        if (Infeed == null)
        {
            CreateInfeedTile.Status = Status.Error;
            return;
        }

        if (isIecSelected)
        {
            UpdateIecLoadFeederStatus(null, EventArgs.Empty);
            m_Statistics.RecordCpdAssistantAction(nameof(CreateInfeedTile), "IEC");
        }
        else
        {
            UpdateUlLoadFeederStatus(null, EventArgs.Empty);
            m_Statistics.RecordCpdAssistantAction(nameof(CreateInfeedTile), "UL");
        }
        // Disables the create tile so a second infeed cannot be started from it, then enables the
        // other four tiles.
        CreateInfeedTile.Status = Status.Success;
        CreateInfeedTile.IsEnabled = false;

        ConfigureLoadFeederTile.IsEnabled = true;
        ConfigurePlcTile.IsEnabled = true;
        GenerateReportTile.IsEnabled = true;
        CheckOrderListTile.IsEnabled = true;

        // Switches to the main circuit view before opening the add-feeder dialog, which is given a
        // no-op callback.
        NavigateToMainCircuitViewCommand.Execute(null);

        if (isIecSelected)
        {
            InfeedIecHelper.ShowAddFeederDialog(Infeed.Group, m_StrCpdAssistant, (_, _) => { });
        }
        else
        {
            InfeedUlHelper.ShowAddFeederDialog(Infeed.Group, m_StrCpdAssistant, (_, _) => { });
        }
    }

    /// <summary>
    /// A click that arrives while the scope is held is dropped, not queued. The finally block
    /// releases the scope even when the action throws, so later clicks still run.
    /// </summary>
    private void ExecuteSingleEntryAction(Action action)
    {
        if (!m_ConcurrentSingleEntryScope.TryEnter())
            return;

        try
        {
            action();
        }
        finally
        {
            m_ConcurrentSingleEntryScope.Leave();
        }
    }
}
