/*
 * Builds the report pieces for one load group's protector section: a header table named after the
 * group, a single-line-diagram control, and several two-column label/value tables. Most table
 * methods resolve the load group model through the infeed IEC helper and wrap it in a
 * LoadgroupProtectorReportResources object that pairs label and value strings. The rows and a
 * table name then go to TableReportingObjectCreator.CreateTable. Infeed settings come from the
 * nearest infeed ancestor group and are sent to an IEC or UL table builder according to the infeed
 * model's runtime type. Fields are set only in the constructor, so the public methods can be
 * called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;

/// <summary>
/// Inherits Service, CpdService and GetInfeed from ObjectCreatorBase; all three are used below and
/// are not declared in this class.
/// </summary>
internal class LoadgroupProtectorReportCreator : ObjectCreatorBase, Interfaces.ILoadgroupProtectorCreator
{
    /// <summary>
    /// Converts a load group into its load group model; every resource lookup and the symbol depend
    /// on it.
    /// </summary>
    private readonly IInfeedIecHelper m_InfeedIecHelper;
    /// <summary>
    /// Used only by the symbol, to resolve a load group from the first feeder's aggregators.
    /// </summary>
    private readonly IHybridStarterHelper m_HybridStarterHelper;

    public LoadgroupProtectorReportCreator(
        ICpdServiceContainer service,
        ICpdService cpdService,
        IInfeedIecHelper infeedIecHelper,
        IHybridStarterHelper hybridStarterHelper) : base(service, cpdService)
    {
        m_InfeedIecHelper = infeedIecHelper;
        m_HybridStarterHelper = hybridStarterHelper;
    }

    /// <summary>
    /// The table name is read by casting the group to IReadOnlyAccessor; if the group does not
    /// implement that interface, the cast throws InvalidCastException. The row list holds exactly
    /// one row.
    /// </summary>
    public TableReportingObject CreateLoadgroupHeaderTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var rows = new List<TableRowReportingObject>
        {
            new(string.Empty, string.Empty)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";
        var tableName = ((IReadOnlyAccessor)loadgroupGroup).GetName();
        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder, tableName, rows);
    }

    /// <summary>
    /// Binds a SingleLineDiagramView to an IEC circuit-breaker configuration view model built from
    /// the load group model and the resolved load group.
    /// </summary>
    public Control CreateLoadgroupSymbol(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var loadgroupModel = m_InfeedIecHelper.GetLoadGroupModel(loadgroupGroup);
        // Only the first load feeder is consulted; an empty LoadFeeders list, or a first feeder
        // that is not an IEC model, yields no load group data for the symbol.
        var aggregators = (loadgroupModel.LoadFeeders.FirstOrDefault() as LoadFeederIecModel)?.Feeder;
        // When there are no aggregators, the hybrid starter lookup is skipped and the view model
        // receives a null load group.
        var loadgroup = aggregators is null ? null : m_HybridStarterHelper.GetLoadGroup(aggregators);
        var loadgroupIecViewModelSld = new LoadGroupIecCbConfigSldViewModel(CpdService, loadgroupModel, loadgroup);
        var singleLineDiagramView = new SingleLineDiagramView
        {
            DataContext = loadgroupIecViewModelSld
        };
        return singleLineDiagramView;
    }


    /// <summary>
    /// Returns null when the ancestor infeed model is neither IEC nor UL, so callers must handle a
    /// missing table.
    /// </summary>
    public TableReportingObject? CreateInfeedSettingsTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);
        // Walks up to the nearest ancestor of the infeed group type, then resolves its model
        // through the inherited GetInfeed.
        var infeed = GetInfeed(loadgroupGroup.GetAncestorOfGroupType<Product.Objects.Infeed.InfeedExtensibleGroupTypeBase>()!);

        if (infeed is InfeedIecModel infeedIec)
        {
            return CreateInfeedIecSettingsTable(resources, infeedIec);
        }

        if (infeed is InfeedUlModel infeedUl)
        {
            return CreateInfeedUlSettingsTable(resources, infeedUl);
        }

        return null;
    }

    /// <summary>
    /// Has a single row that states whether the load group counts toward the sum current.
    /// </summary>
    public TableReportingObject CreateLoadgroupSettingsTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_IsLoadGroupPartOfSumCurrent, resources.Value_IsLoadGroupPartOfSumCurrent)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_LoadgroupSettingsTableName, rows);
    }

    /// <summary>
    /// Rows appear in list order: protection type, sum current, method for the rated current, then
    /// the resulting current Ires.
    /// </summary>
    public TableReportingObject CreateProtectorConfigurationTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_TypeOfProtection, resources.Value_TypeOfProtection),
            new(resources.Text_SumCurrent, resources.Value_SumCurrent),
            new(resources.Text_MethodToDetermineRatedCurrent, resources.Value_MethodToDetermineRatedCurrent),
            new(resources.Text_ResultCurrentIres, resources.Value_ResultCurrentIres)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_ProtectorConfigurationTableName, rows);
    }

    /// <summary>
    /// Has two rows: connection type and cabinet temperature.
    /// </summary>
    public TableReportingObject CreateControlDeviceOptionsTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_ConnectionType, resources.Value_ConnectionType),
            new(resources.Text_TemperatureInCabinet, resources.Value_TemperatureInCabinet)
        };

        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_ControlDeviceOptionsTableName, rows);
    }

    /// <summary>
    /// Has three rows: cables in the duct, installation method and cable type.
    /// </summary>
    public TableReportingObject CreateCableCharacteristicsInsideTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_NumOfCableInDuct, resources.Value_NumOfCableInDuct),
            new(resources.Text_CableInstallationMethod, resources.Value_CableInstallationMethod),
            new(resources.Text_CableType, resources.Value_CableType)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_CableCharacteristicsTableName, rows);
    }

    /// <summary>
    /// The same resource text serves as both the row label and the table name.
    /// </summary>
    public TableReportingObject CreateProtectorDeviceTable(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        var resources = GetResourceHelper(loadgroupGroup);

        var rows = new List<TableRowReportingObject>
        {
            new(resources.Text_SelectedProtectorDeviceTableName, resources.Value_SelectedProtectorDevice)
        };
        const string headline_placeholder = "";
        const string tablename_placeholder = "";

        return TableReportingObjectCreator.CreateTable(headline_placeholder, tablename_placeholder,
            resources.Text_SelectedProtectorDeviceTableName, rows);
    }

    /// <summary>
    /// Builds a full resources object only to read the headline text.
    /// </summary>
    public string GetHeadline(IReadOnlyExtensibleGroup loadgroupGroup)
    {
        return GetResourceHelper(loadgroupGroup).Text_LoadgroupProtectorHeadline;
    }

    /// <summary>
    /// Produces the same four infeed rows as the UL builder, but from IEC settings resources; the
    /// table name comes from the load group resources.
    /// </summary>
    private TableReportingObject? CreateInfeedIecSettingsTable(
        LoadgroupProtectorReportResources resources,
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
            resources.Text_InfeedSettingsTable, rows);
    }

    private TableReportingObject? CreateInfeedUlSettingsTable(
        LoadgroupProtectorReportResources resources,
        InfeedUlModel infeedModel)
    {
        // UL infeeds use InfeedUlSettingsResources, which exposes the same label/value members as
        // the IEC variant.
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
            resources.Text_InfeedSettingsTable, rows);
    }

    /// <summary>
    /// Creates a new resources object on every call and caches nothing, so each table method
    /// repeats the load group model lookup. The method accepts the broader IReadOnlyGroup type.
    /// </summary>
    private LoadgroupProtectorReportResources GetResourceHelper(IReadOnlyGroup loadgroupGroup)
    {
        var loadgroupModel = m_InfeedIecHelper.GetLoadGroupModel(loadgroupGroup);
        return new LoadgroupProtectorReportResources(Service, loadgroupModel);
    }
}
