/*
 * Builds the report content for an infeed's main switch: a header table, infeed settings,
 * currents, switch type, configuration and selected-device tables, plus a diagram symbol. Each
 * public method takes the infeed group and uses the runtime type of the infeed model to choose
 * between IEC and UL. It fetches the main switch from the matching repository and wraps it in
 * MainSwitchResources, which supplies label/value strings for rows passed to
 * TableReportingObjectCreator.CreateTable. The currents table is omitted (null) when no resulting
 * current can be computed. When the switch's feeder total current is below the computed resulting
 * current, the table gains a note row.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;

/// <summary>
/// The primary constructor parameters go to the base and are also copied into the fields below.
/// </summary>
internal class MainSwitchCreator(
    ICpdServiceContainer service,
    ICpdService cpdService,
    Product.Objects.MainSwitch.IMainSwitchIecRepository mainSwitchIecRepository,
    Product.Objects.MainSwitch.IMainSwitchUlRepository mainSwitchUlRepository)
    : ObjectCreatorBase(service, cpdService), Interfaces.IMainSwitchCreator
{
    /// <summary>
    /// Kept for culture lookup and for building MainSwitchResources.
    /// </summary>
    private readonly ICpdServiceContainer m_Service = service;
    private readonly Product.Objects.MainSwitch.IMainSwitchIecRepository? m_MainSwitchRepoIec = mainSwitchIecRepository;
    private readonly Product.Objects.MainSwitch.IMainSwitchUlRepository? m_MainSwitchRepoUl = mainSwitchUlRepository;
    /// <summary>
    /// The shared repository used for group lookup is the UL repository when it is non-null,
    /// otherwise the IEC one. The cast gives both operands of ?? a common type.
    /// </summary>
    private readonly Product.Objects.MainSwitch.IMainSwitchRepository? m_MainSwitchRepo =
        (Product.Objects.MainSwitch.IMainSwitchRepository?)mainSwitchUlRepository ?? mainSwitchIecRepository;

    public TableReportingObject CreateMainSwitchSettingsTable(IReadOnlyExtensibleGroup infeed)
    {
        var mainSwitch = GetMainSwitchFromInfeed(infeed);
        var rows = new List<TableRowReportingObject>
        {
            new(string.Empty, string.Empty)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";
        // Uses the switch's DisplayName unless it is null or empty; otherwise it uses the main
        // switch group's accessor name, which becomes null when no group is found.
        var tableName = string.IsNullOrEmpty(mainSwitch.DisplayName)
            ? ((IReadOnlyAccessor)GetMainSwitchGroup(infeed))?.GetName()
            : mainSwitch.DisplayName;
        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder, tableName, rows);
    }

    /// <summary>
    /// Returns null when the infeed model is neither IEC nor UL. The resources are built first, so
    /// a main switch lookup always happens.
    /// </summary>
    public TableReportingObject? CreateMainSwitchInfeedSettingsTable(IReadOnlyExtensibleGroup infeed)
    {
        var resources = GetResourceHelper(infeed);
        var infeedBase = GetInfeed(infeed);

        if (infeedBase is InfeedIecModel infeedIec)
        {
            return CreateInfeedIecSettingsTable(resources, infeedIec);
        }

        if (infeedBase is InfeedUlModel infeedUl)
        {
            return CreateInfeedUlSettingsTable(resources, infeedUl);
        }

        return null;
    }

    public TableReportingObject? CreateMainSwitchCurrentsTable(IReadOnlyExtensibleGroup infeed)
    {
        var resources = GetResourceHelper(infeed);
        var mainSwitch = GetMainSwitchFromInfeed(infeed);
        var infeedBase = GetInfeed(infeed);
        ValueWithUnit? calculatedResultCurrent = null;

        // IEC infeeds compute the resulting current from the infeed alone. UL infeeds also pass
        // the main switch type.
        if (infeedBase is InfeedIecModel infeedIec)
        {
            calculatedResultCurrent = CpdService?.CpdDataProvider?.GetInfeedResultingCurrent(infeedIec);
        }
        else if (infeedBase is InfeedUlModel infeedUl)
        {
            calculatedResultCurrent = CpdService?.CpdDataProvider?.GetInfeedResultingCurrent(infeedUl,
                mainSwitch.SwitchTypeMain);
        }

        // A null CpdService, a null data provider, a null result or an infeed of another type all
        // leave this null, and then no table is produced.
        if (calculatedResultCurrent == null)
        {
            return null;
        }

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_CPD_ModeForResultCurrentOfAllFeederIresLabel,
                resources.Value_CPD_ModeForResultCurrentOfAllFeederIres),
            new(resources.Text_CPD_ResultCurrentOfAllFeedersIresLabel,
                resources.Value_CPD_ResultCurrentOfAllFeedersIres)
        };

        // For example, with a feeder total of 80 and a calculated 100, 80 < 100 holds. A note row
        // with an empty label is then inserted after the Ires rows and before the rated-current
        // rows. Equal values add no note.
        if (mainSwitch.FeedersTotalCurrent.AsDouble() < calculatedResultCurrent.AsDouble())
        {
            // One culture formats both the number and the warning template, so the number's format
            // matches the surrounding text.
            var culture = m_Service.Backend.CultureProvider.GetCurrentCulture();
            var formattedSum = calculatedResultCurrent.ToString(culture);
            var noteText = string.Format(culture,
                resources.Text_CPD_ResultCurrentOfAllFeederIresSetManuallyWarningText, formattedSum);
            rows.Add(new TableRowReportingObject("", noteText));
        }

        // The rated-current rows always come last, after the optional note.
        rows.Add(new TableRowReportingObject(resources.Text_CPD_ModeForRatedCurrentOfMainSwitchInLabel,
            resources.Value_CPD_ModeForRatedCurrentOfMainSwitchIn));
        rows.Add(new TableRowReportingObject(resources.Text_CPD_RatedCurrentOfMainSwitchLabel,
            resources.Value_CPD_RatedCurrentOfMainSwitch));

        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_CPD_MainSwitchCurrentsTable, rows);
    }

    public TableReportingObject CreateMainSwitchTypeTable(IReadOnlyExtensibleGroup infeed)
    {
        var resources = GetResourceHelper(infeed);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_CPD_MainSwitchTypeTable, resources.Value_CPD_MainSwitchType)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_CPD_MainSwitchTypeTable, rows);
    }

    public TableReportingObject CreateMainSwitchConfigurationTable(IReadOnlyExtensibleGroup infeed)
    {
        var resources = GetResourceHelper(infeed);
        // The configuration rows, and how many there are, come entirely from the resources object.
        var rows = resources.GetMainSwitchConfigurationPairs();
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_CPD_MainSwitchConfigurationTable, rows);
    }

    public TableReportingObject CreateMainSwitchDeviceTable(IReadOnlyExtensibleGroup infeed)
    {
        var resources = GetResourceHelper(infeed);
        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_CPD_ReportMainSwitchSelectedDeviceString,
                resources.Value_CPD_MainSwitchSelectedDeviceString)
        };
        // The maximum line-side fuse row is added only when Is3LD is true.
        if (resources.Is3LD)
        {
            rows.Add(new TableRowReportingObject(resources.Text_CPD_RequiredMaximumLineSideFuseLabel,
                resources.Value_CPD_RequiredMaximumLineSideFuseString));
        }

        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_CPD_ReportMainSwitchSelectedDeviceString, rows);
    }

    /// <summary>
    /// Wraps an IEC or UL main switch view model in an InfeedView. For any other infeed type,
    /// DataContext stays null.
    /// </summary>
    public Control CreateMainSwitchSymbol(IReadOnlyExtensibleGroup infeedGroup)
    {
        var infeed = GetInfeed(infeedGroup);
        SldConfigViewModel? infeedSldViewModel = null;
        if (infeed is InfeedIecModel iecInfeed)
        {
            infeedSldViewModel = new MainSwitchIecViewModel(iecInfeed, CpdService);
        }
        else if (infeed is InfeedUlModel ulInfeed)
        {
            infeedSldViewModel = new MainSwitchUlViewModel(ulInfeed, CpdService);
        }

        var singleLineDiagramView = new InfeedView
        {
            DataContext = infeedSldViewModel
        };
        return singleLineDiagramView;
    }

    /// <summary>
    /// This check also decides which repository GetMainSwitchFromInfeed uses.
    /// </summary>
    public bool IsIecInfeed(IReadOnlyExtensibleGroup infeedGroup)
    {
        var infeedModel = GetInfeed(infeedGroup);
        return infeedModel is InfeedIecModel;
    }

    public IReadOnlyGroup? GetMainSwitchGroup(IReadOnlyExtensibleGroup infeed)
    {
        // Uses the combined repository chosen in the field initializer.
        return m_MainSwitchRepo!.GetMainSwitchGroup(infeed);
    }

    public string GetHeadline(IReadOnlyExtensibleGroup infeed)
    {
        return GetResourceHelper(infeed).Text_CPD_MainSwitchSettings;
    }

    /// <summary>
    /// Every infeed that is not IEC goes to the UL repository, including models that are neither
    /// IEC nor UL.
    /// </summary>
    private CPD.Common.IMainSwitch GetMainSwitchFromInfeed(IReadOnlyExtensibleGroup infeed)
    {
        return IsIecInfeed(infeed)
            ? m_MainSwitchRepoIec!.GetMainSwitch(infeed)
            : m_MainSwitchRepoUl!.GetMainSwitch(infeed);
    }

    /// <summary>
    /// Creates a new resources object per call. CreateMainSwitchCurrentsTable therefore looks up
    /// the main switch twice: once here and once directly.
    /// </summary>
    private MainSwitchResources GetResourceHelper(IReadOnlyExtensibleGroup infeed)
    {
        var mainSwitch = GetMainSwitchFromInfeed(infeed);
        return new MainSwitchResources(m_Service, mainSwitch!);
    }

    /// <summary>
    /// Produces the same four rows as the UL builder from IEC settings; the table name comes from
    /// the main switch resources.
    /// </summary>
    private TableReportingObject? CreateInfeedIecSettingsTable(MainSwitchResources mainSwitchResources,
        InfeedIecModel infeedModel)
    {
        var infeedSettingsResources = new InfeedSettingsResources(Service, infeedModel?.InfeedSettings);
        var rows = new List<TableRowReportingObject>
        {
            new(infeedSettingsResources.Text_CPD_SystemConfiguration,
                infeedSettingsResources.Value_CPD_SystemConfiguration),
            new(infeedSettingsResources.Text_CPD_NominalVoltage, infeedSettingsResources.Value_CPD_NominalVoltage),
            new(infeedSettingsResources.Text_CPD_Frequency, infeedSettingsResources.Value_CPD_Frequency),
            new(infeedSettingsResources.Text_CPD_MaxShortCircuitCurrentRating,
                infeedSettingsResources.Value_CPD_MaxShortCircuitCurrentRating)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            mainSwitchResources.Text_CPD_MainSwitchInfeedSettingsTable, rows);
    }

    private TableReportingObject? CreateInfeedUlSettingsTable(MainSwitchResources mainSwitchResources,
        InfeedUlModel infeedModel)
    {
        // UL infeeds read their settings through InfeedUlSettingsResources instead of the IEC
        // resources class.
        var infeedSettingsResources = new InfeedUlSettingsResources(Service, infeedModel.InfeedSettings);
        var rows = new List<TableRowReportingObject>
        {
            new(infeedSettingsResources.Text_CPD_SystemConfiguration,
                infeedSettingsResources.Value_CPD_SystemConfiguration),
            new(infeedSettingsResources.Text_CPD_NominalVoltage, infeedSettingsResources.Value_CPD_NominalVoltage),
            new(infeedSettingsResources.Text_CPD_Frequency, infeedSettingsResources.Value_CPD_Frequency),
            new(infeedSettingsResources.Text_CPD_MaxShortCircuitCurrentRating,
                infeedSettingsResources.Value_CPD_MaxShortCircuitCurrentRating)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            mainSwitchResources.Text_CPD_MainSwitchInfeedSettingsTable, rows);
    }
}
