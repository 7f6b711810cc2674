/*
 * Wraps one DC link group of the project graph and lets callers read and change its assigned axes,
 * power groups, line, braking, capacitor and control supply modules, arrangement, clearances and
 * 24V terminal adapter setup. Graph edits run inside SizerCommand actions on writers taken from
 * the graph accessor, and methods ending in InTransaction instead use a graph supplied by a caller
 * that is already inside a command. Validation states, results and calculated values are kept in
 * the session's persistent storage, keyed on the DC link node, rather than in the graph. Axis
 * assignment and power selection share three logical connection wrappers on the same group, and
 * each axis connection carries the id of its power group. Power groups are a JSON list whose ids
 * are kept equal to their list positions. Line module and braking module wrappers are cached per
 * id and rebuilt on every query.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.Infrastructure.Adapter;
using Desktop.DCLink.PlugIn.Types.CsmDevice;
using Desktop.DCLink.PlugIn.Types.CsmGroup;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.ApplicationServices;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.ApplicationServices.VS_CalculatePowerData;
using Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.DCLink.PlugIn.Types;

public partial class DCLink(
    IReadOnlyExtensibleGroup dcLinkGroup,
    IBackendServiceContainer tstServices,
    IDBAdapterForFreqConv dbAdapterForFreqConv,
    ILineModule24VAdapter lineModule24VAdapter,
    IConfigurator configurator,
    IDcLinkArrangementAdapter dcLinkArrangementAdapter,
    IGraphChangeDispatcher graphChangeDispatcher,
    Desktop.Common.PlugIn.Types.ISizerNameService nameService,
    IDbAdapterForCsm dbAdapterForCsm,
    ISizerLogger logger,
    IFeatureToggleState featureToggleState) : IDCLink
{
    private readonly IConfigurator _configurator = configurator;
    private readonly IDcLinkArrangementAdapter _dcLinkArrangementAdapter = dcLinkArrangementAdapter;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;
    private readonly ILineModule24VAdapter _lineModule24VAdapter = lineModule24VAdapter;
    private readonly IGraphChangeDispatcher _graphChangeDispatcher = graphChangeDispatcher;
    private readonly Desktop.Common.PlugIn.Types.ISizerNameService _nameService = nameService;
    private readonly ISizerLogger _logger = logger;
    /// <summary>
    /// Three wrappers over logical connections of the same DC link group, told apart by their
    /// connection GUIDs: assigned axes, axes whose continuous power is counted and axes whose
    /// maximum power is counted. Assigning an axis connects it in all three, and unassigning
    /// disconnects it from all three.
    /// </summary>
    private readonly LogicalConnectionWrapper _axisConnections = new(dcLinkGroup, LogicalConnectionGuids.DcLinkAxisConnection);
    private readonly LogicalConnectionWrapper _contPowerSelection = new(dcLinkGroup, LogicalConnectionGuids.DcLinkContPowerSelection);
    private readonly LogicalConnectionWrapper _maxPowerSelection = new(dcLinkGroup, LogicalConnectionGuids.DcLinkMaxPowerSelection);
    private readonly DcLinkValidationFlagsStorageNameProvider _validationFlagsStorageNameProvider = new();
    /// <summary>
    /// Wrapper cache keyed by device id. GetLineModules replaces it wholesale, so wrappers for
    /// devices that are still present keep their identity and wrappers for removed devices are
    /// dropped.
    /// </summary>
    private Dictionary<string, ILineModule> _lineModules = [];
    /// <summary>
    /// Same kind of cache for braking modules, keyed by container id and rebuilt by
    /// GetBrakingModules.
    /// </summary>
    private Dictionary<string, IBrakingModule> _brakingModules = [];
    /// <summary>
    /// Resolved once at construction. Single throws when the group holds no 24V device or more than
    /// one, and a null group leaves this null. Most 24V methods use null-conditional access on it
    /// and fall back to empty results, while SaveGeneratedConsumerGroups throws when it is null.
    /// </summary>
    private readonly IReadOnlyDevice? _readOnly24VDevice = dcLinkGroup?.GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());
    private readonly IDbAdapterForCsm _dbAdapterForCsm = dbAdapterForCsm;
    private readonly IFeatureToggleState _featureToggleState = featureToggleState;
    /// <summary>
    /// Keeps the 24V group validation result and state in session storage under the two named keys
    /// for this group. It is exposed read-only through IReadOnlyDCLink and writable through the
    /// public Validate24VGroups property.
    /// </summary>
    private readonly IBrokerStateManager<ValidateDcLink24VGroupsResult> _validate24VGroups = new BrokerStateManager<ValidateDcLink24VGroupsResult>(tstServices.SessionStorage, dcLinkGroup) { Result = "DcLink24VValidationResult", State = "DcLink24VValidationState" };
    protected IReadOnlyExtensibleGroup ReadOnlyDCLink { get; } = dcLinkGroup;

    protected IBackendServiceContainer TstServices { get; } = tstServices;

    /// <summary>
    /// Every validation state, result and calculated value below is read from and written to this
    /// session storage, while settings and modules are written to the graph through SizerCommand
    /// actions.
    /// </summary>
    protected IPersistentStorage Storage { get; } = tstServices.SessionStorage;

    public string Id => ReadOnlyDCLink.Id;

    /// <summary>
    /// Empty string when the group has no parent.
    /// </summary>
    public string ParentId => (this.ReadOnlyDCLink.GetParent())?.Id ?? string.Empty;

    public string Name => ReadOnlyDCLink.GetName();

    IReadOnlyBrokerStateManager<ValidateDcLink24VGroupsResult> IReadOnlyDCLink.Validate24VGroups => _validate24VGroups;

    public IBrokerStateManager<ValidateDcLink24VGroupsResult> Validate24VGroups => _validate24VGroups;


    /// <summary>
    /// Returns a product adapter only for a line module that belongs to this DC link; any other
    /// product type, or an unknown id, yields null.
    /// </summary>
    public IReadOnlyProduct? GetProduct(ProductType type, string lineModuleId)
    {
        if (type == ProductType.LineModule)
        {
            var lineModule = GetLineModules().FirstOrDefault(x => x.Id == lineModuleId);
            if (lineModule != null)
            {
                return new Desktop.Common.PlugIn.Types.ProductAdapter.Product(lineModule.Id, TstServices.Graph);
            }
        }

        return null;
    }

    public void UnassignAxesInTransaction(IGraph graph, IEnumerable<string> axes)
    {
        // Constructions are captured before any disconnect, so the supported line module
        // constructions before and after the change can be compared at the end.
        var assignedConstructions = GetAssignedAxesConstructions().ToList();

        var writableDcLink = graph.GetWriter(this.ReadOnlyDCLink);
        foreach (var axis in axes)
        {
            // Each wrapper is checked before disconnecting, so an axis that is missing from a
            // selection, or not assigned at all, is skipped without error.
            if (_axisConnections.IsExists(axis))
            {
                _axisConnections.Disconnect(axis);
            }

            if (_contPowerSelection.IsExists(axis))
            {
                _contPowerSelection.Disconnect(axis);
            }

            if (_maxPowerSelection.IsExists(axis))
            {
                _maxPowerSelection.Disconnect(axis);
            }

            // Checked after each axis. Once no assigned axis remains, DCLinkGraphHelper.CleanUp
            // runs on the writable group, and it runs again for every later axis in the list.
            if (!_axisConnections.GetConnections().Any())
            {
                this.CleanUp(graph, writableDcLink);
            }
        }

        // If the helper returns equal sequences, compared in order, for the old and the current
        // constructions, the line module product series filter is kept; otherwise it is cleared.
        var previousLineModuleConstructions =
            ConstructionHelper.GetSupportedLineModuleConstructions(assignedConstructions);

        var currentLineModuleConstructions =
            ConstructionHelper.GetSupportedLineModuleConstructions(GetAssignedAxesConstructions().ToList());
        if (previousLineModuleConstructions.SequenceEqual(currentLineModuleConstructions))
        {
            return;
        }

        ClearLineModuleProductSeriesFilters_InTransaction(graph);
    }

    private void CleanUp(IGraph graph, IExtensibleGroup writable)
    {
        DCLinkGraphHelper.CleanUp(graph, writable);
    }

    public void AssignAxesInTransaction(IGraph graph, IEnumerable<AxisPropertyContainer> axisPropertyContainerList,
        IReadOnlyDictionary<string, string> axisPairs)
    {
        var writableDcLink = graph.GetWriter(this.ReadOnlyDCLink);
        AxisPropertyContainer[] axisContainers = axisPropertyContainerList.ToArray();
        // True when at least one axis was already connected before this call. It is read once, so
        // connections made inside the loop do not change it.
        bool isConnectedAxesListEmpty = _axisConnections.GetConnections().Any();
        for (short i = 0; i < axisContainers.Length; i++)
        {
            // When no axis was connected beforehand, the DC link's assignment properties are taken
            // from the first container in the list. This runs on every pass of the loop and always
            // uses that first element.
            if(!isConnectedAxesListEmpty)
            {
                DCLinkGraphHelper.SetAssignmentProperties(writableDcLink,
                            axisPropertyContainerList.ElementAt(0));
            }

            // Snapshot for each axis, taken before connecting it, used for the construction
            // comparison at the end of the pass.
            var assignedConstructions = this.GetAssignedAxesConstructions().ToList();
            string axisId = axisContainers[i].ItemId;
            if (!_axisConnections.IsExists(axisId))
            {
                // A new assignment starts in power group 0. The axis's construction type is stored
                // on the connection only when it is given, and GetAssignedAxesConstructions later
                // reads it back, with default used for a missing value.
                _axisConnections.Connect(graph, axisId, ac =>
                {
                    SerializationHelperCommons.StoreInt(ac, "AxisAssignmentPowerGroupId", 0);
                    if (axisContainers[i]?.TypeOfConstruction != null)
                    {
                        SerializationHelperCommons.StoreEnum(ac, "DCLinkTypeOfConstruction",
                            (TypeOfConstruction)axisContainers[i].TypeOfConstruction!);
                    }
                });

                // axisPairs maps an axis id to an arrangement position. An axis without an entry
                // gets null, and that null is passed on to the arrangement adapter.
                var arrangementPosition = axisPairs.GetValueOrDefault(axisId);
                _dcLinkArrangementAdapter.AddArrangementOrderInformation(writableDcLink, axisId, arrangementPosition);
            }

            // Each axis, whether newly or already assigned, is added to both power selections if
            // it is absent, so assignment always puts the axis into the power calculation.
            if (!_contPowerSelection.IsExists(axisId))
            {
                _contPowerSelection.Connect(graph, axisId);
            }

            if(!_maxPowerSelection.IsExists(axisId))
            {
                _maxPowerSelection.Connect(graph, axisId);
            }

            var previousLineModuleConstructions =
                ConstructionHelper.GetSupportedLineModuleConstructions(assignedConstructions);

            var currentLineModuleConstructions =
                ConstructionHelper.GetSupportedLineModuleConstructions(this.GetAssignedAxesConstructions().ToList());
            // Compared after each axis, so the filter is cleared as soon as one connection changes
            // the supported line module constructions.
            if (!previousLineModuleConstructions.SequenceEqual(currentLineModuleConstructions))
            {
                this.ClearLineModuleProductSeriesFilters_InTransaction(graph);
            }
        }
    }

    private void ClearLineModuleProductSeriesFilters_InTransaction(IGraph graph)
    {
        // Only the first line module device is considered; when there is none, nothing is cleared.
        var lineModuleDev = ReadOnlyDCLink.GetDevices().FirstOrDefault(x =>
            x.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString());
        if (lineModuleDev != null)
        {
            FilterSerializationHelper.ClearProductSeriesFilter(graph.GetWriter(lineModuleDev));
        }
    }

    public IEnumerable<TypeOfConstruction> GetAssignedAxesConstructions()
    {
        // A connection without a stored construction yields the enum's default value rather than
        // being skipped, so the sequence has one entry per assigned axis.
        return _axisConnections.GetConnections().Select(x => x.RestoreEnum<TypeOfConstruction>("DCLinkTypeOfConstruction").GetValueOrDefault());
    }

    public CoolingMethod GetCoolingMethod()
    {
        var value = ReadOnlyDCLink.RestoreEnum<Shared.Converter.DomainModel.Common.Enums.CoolingMethod>("DCLinkCoolingMethod");
        if (value != null)
        {
            return value.Value;
        }

        return default;
    }

    public IEnumerable<TypeOfConstruction> GetAssignedLineModuleConstructions()
    {
        return GetLineModules().Select(x => x.GetTypeOfConstruction());
    }

    public IEnumerable<string> GetAssignedAxes()
    {
        // Materialized to a list, so callers get a snapshot of the current target ids.
        return _axisConnections.GetConnections().Select(x => x.Target.Id).ToList();
    }

    public IEnumerable<string> GetAssignedAxesByGroupId(int groupId)
    {
        // For a connection without a stored group id, the null is compared with groupId and never
        // matches, so such axes appear in no group query.
        return _axisConnections.GetConnections().Where(x => x.RestoreInt("AxisAssignmentPowerGroupId") == groupId).Select(x => x.Target.Id).ToList();
    }

    public StandardSupplySystem GetDCLinkSupplySystem()
    {
        // The stored int is cast straight to the enum, and a missing value yields the enum
        // default.
        var value = ReadOnlyDCLink.RestoreInt("DCLinkSupplySystem");
        if (value != null)
        {
            return (StandardSupplySystem)value;
        }

        return default;
    }

    public string GetDCLinkFrameSize()
    {
        return ReadOnlyDCLink.RestoreString("DCLinkFrameSize") ?? string.Empty;
    }

    public int GetDCLinkLogicalGroup()
    {
        return ReadOnlyDCLink.RestoreInt("DCLinkLogicalGroup") ?? 0;
    }

    public AxisDriveType? GetDCLinkType()
    {
        return ReadOnlyDCLink.RestoreEnum<AxisDriveType>("DCLinkType");
    }

    public ProductCertificates? GetDCLinkCertificates()
    {
        return ReadOnlyDCLink.RestoreEnum<ProductCertificates>("DCLinkCertificates");
    }

    public AmbientConditions? GetDCLinkAmbientConditions()
    {
        // Both values must be stored, otherwise null is returned. The ambient temperature is
        // passed twice, the second time converted to double.
        var installationAltitude = ReadOnlyDCLink.RestoreInt("DCLinkInstalllationAltitude");
        var ambientTemperature = ReadOnlyDCLink.RestoreInt("DCLinkAmbientTemperature");
        if (installationAltitude != null && ambientTemperature != null)
        {
            return new AmbientConditions(installationAltitude.Value, ambientTemperature.Value,
                Convert.ToDouble(ambientTemperature.Value));
        }

        return null;
    }

    public double? GetDCLinkLineVoltage()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkLineVoltage");
    }

    public Shared.Common.DomainModel.Commons.Enums.LineModule GetDCLinkLineModuleType()
    {
        return ReadOnlyDCLink.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.LineModule>("DCLinkLineModuleType") ?? default;
    }

    public double? GetDCLinkVoltage()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkVoltageFromConverter");
    }

    public double? GetDCLinkCalculatedMinUndervoltage()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkCalculatedMinUndervoltage");
    }

    public bool? GetDCLinkFluctuationEnabled()
    {
        return ReadOnlyDCLink.RestoreBool("DCLinkFluctuationEnabled");
    }

    public void SetPowerFactorsForGroup(int groupId, PowerFactors powerFactors)
    {
        // The whole grouping list is loaded, one entry is changed in memory, and the full list is
        // written back as JSON inside the command. The other power group setters use the same
        // read-modify-write pattern.
        var grouping = GetPowerGrouping();
        var writerCommand = grouping.FirstOrDefault(x => x.GroupId == groupId);
        // Throws InvalidOperationException, with no message, when the group id is unknown or
        // powerFactors is null; the stored list stays unchanged.
        if (writerCommand == null || powerFactors == null)
        {
            throw new InvalidOperationException();
        }

        writerCommand.PowerFactors = new PowerFactorsStorage(powerFactors.ContinuousPowerFactor, powerFactors.MaxPowerFactor);

        SizerCommand.CreateAndExecute("ID_Command_DCLink_PowerFactorsChange",
            graphAccessor => graphAccessor.GetWriter(this.ReadOnlyDCLink)
                                          .StoreListJson("DcLinkPowerGroups", grouping));
    }

    public PowerFactors GetPowerFactorsByGroupId(int groupId)
    {
        // First throws when no group has the id. The stored factors are treated as present,
        // through the null-forgiving operator, and mapped to PowerFactors.
        return GetPowerGrouping().First(x => x.GroupId == groupId).PowerFactors!.Map();
    }

    private List<PowerGroupInfoStorage> GetPowerGrouping()
    {
        return this.ReadOnlyDCLink.RestoreListJson<PowerGroupInfoStorage>("DcLinkPowerGroups").ToList();
    }

    public PowerGroupInfo GetPowerGroupingByGroupId(int groupId)
    {
        // Uses the id as a list index. This relies on group ids matching list positions, which
        // AddPowerGroup and RemovePowerGroup maintain. An id outside the list makes ElementAt
        // throw.
        return GetPowerGrouping().ElementAt(groupId).Map(this.GetAssignedAxesByGroupId(groupId));
    }

    public IEnumerable<PowerGroupInfo> GetPowerGroups()
    {
        // Each group's axes are collected by a separate query over the axis connections.
        return GetPowerGrouping().Select(x => { return x.Map(this.GetAssignedAxesByGroupId(x.GroupId)); }).ToList();
    }

    public void AddPowerGroup()
    {
        var newGrouping = GetPowerGrouping();
        // The new group's id is the current count, so ids stay equal to positions. For example,
        // with groups 0 and 1 present the new group gets id 2, default factors and
        // TotalPowerRating.
        newGrouping.Add(new PowerGroupInfoStorage(newGrouping.Count, PowerFactorsStorage.DefaultFactors,
            PowerCalculationMethod.TotalPowerRating));

        SizerCommand.CreateAndExecute("ID_Command_DcLink_AddNewTotalPowerGroup", graph =>
        {
            graph.GetWriter(ReadOnlyDCLink).StoreListJson("DcLinkPowerGroups", newGrouping);
        });
    }

    public void RemovePowerGroup(int targetGroupId)
    {
        SizerCommand.CreateAndExecute("ID_Command_DcLink_DeleteTotalPowerGroup", graph =>
        {
            // The axes of the removed group first fall back to group 0.
            foreach (var axisId in GetAssignedAxesByGroupId(targetGroupId))
            {
                _axisConnections.WriteInto(axisId,
                    static ac => ac.StoreInt("AxisAssignmentPowerGroupId", 0));
            }

            // The remaining groups after the removed index are renumbered down by one, and their
            // axes follow. Example: removing group 1 of groups 0 to 3 moves group 1's axes to 0,
            // then group 2 and its axes become 1, and group 3 and its axes become 2.
            var newGrouping = GetPowerGrouping().ToList();
            newGrouping.RemoveAt(targetGroupId);
            for (var i = targetGroupId; i < newGrouping.Count; i++)
            {
                newGrouping[i].GroupId = i;
                foreach (var axisId in GetAssignedAxesByGroupId(i + 1))
                {
                    _axisConnections.WriteInto(axisId, ac =>
                    {
                        ac.StoreInt("AxisAssignmentPowerGroupId", i);
                    });
                }
            }

            graph.GetWriter(ReadOnlyDCLink).StoreListJson("DcLinkPowerGroups", newGrouping);
        });
    }

    public void MoveAxisBetweenPowerGroups(int targetGroupId, string axisId)
    {
        SizerCommand.CreateAndExecute("ID_Command_DcLink_MoveAxisBetweenTotalPowerGroup", graph =>
        {
            // Only the connection's group id changes; the target id is not checked against the
            // stored grouping.
            this._axisConnections.WriteInto(axisId, ac =>
            {
                ac.StoreInt("AxisAssignmentPowerGroupId", targetGroupId);
            });
        });
    }

    public void SetPowerCalculationMethodForGroup(int groupId, PowerCalculationMethod powerCalculationMethod)
    {
        var grouping = GetPowerGrouping();
        // Throws InvalidOperationException when no group has the id, before any command is
        // created.
        var writerCommand = grouping.FirstOrDefault(x => x.GroupId == groupId) ?? throw new InvalidOperationException();

        writerCommand.CalculationMethod = powerCalculationMethod;

        // The command is built and then executed in two steps, and it replaces the stored list
        // with the changed grouping.
        new SizerCommand("ID_Command_DCLink_PowerCalculationMethodChange",
            graphAccessor => graphAccessor.GetWriter(this.ReadOnlyDCLink)
                               .StoreListJson("DcLinkPowerGroups", grouping)).Execute();
    }

    public PowerCalculationMethod GetPowerCalculationMethodByGroupId(int groupId)
    {
        // Unknown group ids fall back to the total power rating instead of throwing.
        return GetPowerGrouping().FirstOrDefault(x => x.GroupId == groupId)?.CalculationMethod ??
               PowerCalculationMethod.TotalPowerRating;
    }

    public void SetValidationResult(ValidationResult validationResult, List<ConnectedAxes> axes)
    {
        // The serialized validated axes and the result are written together in one storage batch.
        // DeleteValidationResult removes the same two keys.
        var changes = new[]
        {
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "DCLinkValidatedAxes", axes.SerializeData()),
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "DCLinkValidationResult", (int)validationResult)
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteValidationResult()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "DCLinkValidatedAxes"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "DCLinkValidationResult")
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteValidationState()
    {
        this.Storage.Remove(this.ReadOnlyDCLink, "DCLinkValidationState");
    }

    public IEnumerable<ConnectedAxes> GetValidatedAxes()
    {
        // The outcome of TryGetValue is ignored. When the key is missing, value stays null and is
        // passed to DeserializeData as it is.
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DCLinkValidatedAxes", out string? value);
        return value.DeserializeData<List<ConnectedAxes>>()!;
    }

    public ValidationResult GetValidationResult()
    {
        // A missing key leaves 0, which is cast to ValidationResult.
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DCLinkValidationResult", out int value);
        return (ValidationResult)value;
    }

    public void SetValidationState(ValidationState state)
    {
        // Writes only on a change, so setting the current state again leaves storage untouched.
        // The power data, arrangement and power suitability state setters use the same guard,
        // while the capacitance, total capacitance and braking resistor setters write every time.
        if (state != this.GetValidationState())
        {
            this.Storage.SetValue(this.ReadOnlyDCLink, "DCLinkValidationState", (int)state);
        }
    }

    public ValidationState GetValidationState()
    {
        // A missing key yields default(ValidationState).
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DCLinkValidationState", out ValidationState value);
        return value;
    }

    public ValidationState GetCommonValidationState()
    {
        // The states are combined by severity: Failed wins over Pending, Pending over Uninitialized,
        // and Done results only when none of those is present. Arrangement, capacitance and
        // braking resistor states are not part of this combination.
        List<ValidationState> states = new List<ValidationState>()
            { GetValidationState(), GetValidationStateForPowerData(), GetValidationStateForDcLinkPowerSuitability() };

        if (states.Any(s => s == ValidationState.Failed))
        {
            return ValidationState.Failed;
        }

        if (states.Any(s => s == ValidationState.Pending))
        {
            return ValidationState.Pending;
        }

        if (states.Any(s => s == ValidationState.Uninitialized))
        {
            return ValidationState.Uninitialized;
        }

        return ValidationState.Done;
    }

    public IEnumerable<ILineModule> GetLineModules()
    {
        // Line module devices are recognized by their device type id.
        var devices = ReadOnlyDCLink.GetDevices()
            .Where(x => x.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString()).ToArray();
        // With no line module devices, the cache is emptied and an empty sequence is returned.
        if (!devices.Any())
        {
            _lineModules.Clear();
            return Enumerable.Empty<ILineModule>();
        }

        var newLineModules = new Dictionary<string,ILineModule>();
        foreach (var device in devices)
        {
            // Existing wrappers are reused. A new device gets a new LineModule wrapper that
            // receives this DC link and the shared services.
            if(!_lineModules.TryGetValue(device.Id, out var lineModule))
            {
                lineModule = new Desktop.Converter.PlugIn.Types.LineModule.LineModule(this, device, this.TstServices, _dcLinkArrangementAdapter, _graphChangeDispatcher, _nameService, _logger, _lineModule24VAdapter);
            }
            newLineModules[device.Id] = lineModule;
        }
        // Replacing the cache drops wrappers for devices that are no longer in the group. The
        // returned Values view belongs to the new dictionary, which a later call replaces instead
        // of changing it.
        _lineModules = newLineModules;
        return _lineModules.Values;
    }

    /// <summary>The axes assigned to this DC link, read through the project that the group type resolves.</summary>
    public IEnumerable<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis> GetAxes()
    {
        // The cast throws when the group's type is not a DcLinkGroupType. Assigned axis ids that
        // the project cannot resolve to an axis are filtered out.
        var project = ((DcLinkGroupType)dcLinkGroup.Type).Resolver.Resolve<IProject>();
        return GetAssignedAxes().Select(project.GetAxis).Where(axis => axis != null).ToList();
    }

    public void SetValidationStateForPowerData(ValidationState state)
    {
        if (state != this.GetValidationStateForPowerData())
        {
            this.Storage.SetValue(this.ReadOnlyDCLink, "CalculatePowerDataValidationState", (int)state);
        }
    }

    public void SetCalculatedPowerDataResult(CalculatePowerDataResult result)
    {
        // The per-axis power data is serialized and written in one batch with the result, and
        // DeleteValidationResultForPowerData removes both keys.
        var changes = new[]
        {
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "CalculatedPowerData",
                result.PowerDataForEachAxes.SerializeData()),
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "CalculatePowerDataValidationResult",
                (int)result.ValidationResult)
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteValidationResultForPowerData()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "CalculatedPowerData"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "CalculatePowerDataValidationResult")
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteValidationStateForPowerData()
    {
        this.Storage.Remove(this.ReadOnlyDCLink, "CalculatePowerDataValidationState");
    }

    public ValidationResult GetValidationResultForPowerData()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "CalculatePowerDataValidationResult", out int value);
        return (ValidationResult)value;
    }

    public ValidationState GetValidationStateForPowerData()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "CalculatePowerDataValidationState", out ValidationState value);
        return value;
    }

    public List<PowerData>? GetCalculatedPowerData()
    {
        // Same pattern as GetValidatedAxes: the lookup outcome is ignored and a missing key passes
        // null to DeserializeData.
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "CalculatedPowerData", out string value);
        return value.DeserializeData<List<PowerData>>()!;
    }

    public void AddPowerAxisToCalculation(string axisId)
    {
        // Adds the axis to both power selections inside one command, each one only if absent, so a
        // second call changes nothing.
        var cmd = new SizerCommand("ID_DCLink_Power_AddToCalculation", graph =>
        {
            if (!_contPowerSelection.IsExists(axisId))
            {
                _contPowerSelection.Connect(graph, axisId);
            }
            if(!_maxPowerSelection.IsExists(axisId))
            {
                _maxPowerSelection.Connect(graph, axisId);
            }
        });
        cmd.Execute();
    }

    public void RemovePowerAxisFromCalculation(string axisId)
    {
        // Removes the axis from both selections inside one command, skipping any selection that
        // does not hold it.
        var cmd = new SizerCommand("ID_DCLink_Power_RemoveFromCalculation", graph =>
        {
            if (_contPowerSelection.IsExists(axisId))
            {
                _contPowerSelection.Disconnect(axisId);
            }
            if (_maxPowerSelection.IsExists(axisId))
            {
                _maxPowerSelection.Disconnect(axisId);
            }
        });
        cmd.Execute();
    }

    public void AddContinuousPowerToCalculation(string axisId)
    {
        // Changes only the continuous power selection. The maximum power counterparts below follow
        // the same check-before-change pattern.
        var cmd = new SizerCommand("ID_DCLink_Power_AddRatedPowerToCalculation", graph =>
        {
            if(!_contPowerSelection.IsExists(axisId))
            {
                _contPowerSelection.Connect(graph, axisId);
            }
        });
        cmd.Execute();
    }

    public void RemoveContinuousPowerFromCalculation(string axisId)
    {
        var cmd = new SizerCommand("ID_DCLink_Power_RemoveRatedPowerFromCalculation", graph =>
        {
            if (_contPowerSelection.IsExists(axisId))
            {
                _contPowerSelection.Disconnect(axisId);
            }
        });
        cmd.Execute();
    }

    public void AddMaxPowerToCalculation(string axisId)
    {
        var cmd = new SizerCommand("ID_DCLink_Power_AddMaxPowerToCalculation", graph =>
        {
            if (!_maxPowerSelection.IsExists(axisId))
            {
                _maxPowerSelection.Connect(graph, axisId);
            }
        });
        cmd.Execute();
    }

    public void RemoveMaxPowerFromCalculation(string axisId)
    {
        var cmd = new SizerCommand("ID_DCLink_Power_RemoveMaxPowerFromCalculation", graph =>
        {
            if (_maxPowerSelection.IsExists(axisId))
            {
                _maxPowerSelection.Disconnect(axisId);
            }
        });
        cmd.Execute();
    }

    public List<string> GetDCLinkPowerAxisSelection()
    {
        // Only axes counted in both selections are returned. For example, continuous {A, B} and
        // maximum {B, C} give [B].
        var contSelection = _contPowerSelection.GetConnections().Select(x => x.Target.Id);
        var maxSelection = _maxPowerSelection.GetConnections().Select(x => x.Target.Id);

        return contSelection.Intersect(maxSelection).ToList();
    }

    public List<string> GetDCLinkContinuousPowerSelection()
    {
        return _contPowerSelection.GetConnections().Select(x => x.Target.Id).ToList();
    }

    public List<string> GetDCLinkMaxPowerSelection()
    {
        return _maxPowerSelection.GetConnections().Select(x => x.Target.Id).ToList();
    }

    public bool ContinuousPowerSelectionExistsForAxis(string axisId)
    {
        return _contPowerSelection.GetConnections().Any(x => x.Target.Id == axisId);
    }

    public bool MaxPowerSelectionExistsForAxis(string axisId)
    {
        return _maxPowerSelection.GetConnections().Any(x => x.Target.Id == axisId);
    }

    public void SetArrangementMaxWidth(double? maxWidth)
    {
        // A null value deletes the stored limit instead of storing one. The height and depth
        // setters below work the same way.
        var cmd = new SizerCommand("ID_Command_DCLink_ArrangementMaxWidthChange", graphAccessor =>
        {
            var dcLink = graphAccessor.GetWriter(this.ReadOnlyDCLink);

            if (maxWidth.HasValue)
            {
                dcLink.StoreDouble("DCLinkArrangementMaxWidth", maxWidth.Value);
            }
            else
            {
                dcLink.DeleteDouble("DCLinkArrangementMaxWidth");
            }
        });

        cmd.Execute();
    }

    public void SetArrangementMaxHeight(double? maxHeight)
    {
        var cmd = new SizerCommand("ID_Command_DCLink_ArrangementMaxHeightChange", graphAccessor =>
        {
            var dcLink = graphAccessor.GetWriter(this.ReadOnlyDCLink);

            if (maxHeight.HasValue)
            {
                dcLink.StoreDouble("DCLinkArrangementMaxHeight", maxHeight.Value);
            }
            else
            {
                dcLink.DeleteDouble("DCLinkArrangementMaxHeight");
            }
        });

        cmd.Execute();
    }

    public void SetArrangementMaxDepth(double? maxDepth)
    {
        var cmd = new SizerCommand("ID_Command_DCLink_ArrangementMaxDepthChange", graphAccessor =>
        {
            var dcLink = graphAccessor.GetWriter(this.ReadOnlyDCLink);

            if (maxDepth.HasValue)
            {
                dcLink.StoreDouble("DCLinkArrangementMaxDepth", maxDepth.Value);
            }
            else
            {
                dcLink.DeleteDouble("DCLinkArrangementMaxDepth");
            }
        });

        cmd.Execute();
    }

    public void SetValidationStateForArrangement(ValidationState state)
    {
        if (state != this.GetValidationStateForArrangement())
        {
            this.Storage.SetValue(this.ReadOnlyDCLink, "DCLinkArrangementValidationState", (int)state);
        }
    }

    public void SetValidationResultForArrangement(ValidateDcLinkArrangementResult? result)
    {
        // Null clears the whole stored arrangement result through
        // DeleteValidationResultForArrangement.
        if (result == null)
        {
            DeleteValidationResultForArrangement();
            return;
        }

        // Compared with the result rebuilt from storage; an equal result writes nothing.
        var currentValidationResult = GetValidationResultForArrangement();
        if (EqualityComparer<ValidateDcLinkArrangementResult>.Default.Equals(result, currentValidationResult))
        {
            return;
        }

        // The visitor turns the validation flags into storage changes for this DC link, with key
        // names from the shared name provider, and those changes come first in the batch.
        var storageChangeVisitor = new StorageChangeVisitor(this.ReadOnlyDCLink, _validationFlagsStorageNameProvider);
        result.ValidationFlags?.Accept(storageChangeVisitor);

        // Each part is serialized with Json.NET. A null or empty serialization removes its key,
        // any other value sets it, and every change is committed in one batch.
        var serializedArrangement = JsonConvert.SerializeObject(result.Arrangement);
        var serializedDimensionValidationResult = JsonConvert.SerializeObject(result.DimensionValidationResult);
        var serializedValidationValues = JsonConvert.SerializeObject(result.ValidationValues);

        var changes = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges)
        {
            string.IsNullOrEmpty(serializedArrangement)
                ? PersistentStorageChange.Remove(this.ReadOnlyDCLink, "Arrangement")
                : PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "Arrangement", serializedArrangement),
            string.IsNullOrEmpty(serializedDimensionValidationResult)
                ? PersistentStorageChange.Remove(this.ReadOnlyDCLink, "ArrangementDimensionValidationResult")
                : PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "ArrangementDimensionValidationResult",
                    serializedDimensionValidationResult),
            string.IsNullOrEmpty(serializedValidationValues)
                ? PersistentStorageChange.Remove(this.ReadOnlyDCLink, "ArrangementValidationValues")
                : PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "ArrangementValidationValues",
                    serializedValidationValues),
        };

        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteValidationResultForArrangement()
    {
        var storageChangeVisitor = new StorageChangeVisitor(this.ReadOnlyDCLink, _validationFlagsStorageNameProvider);
        // A newly constructed ValidationFlags is passed through the same visitor, so the flag keys
        // are written as in SetValidationResultForArrangement, together with removal of the three
        // serialized parts.
        new ValidationFlags().Accept(storageChangeVisitor);

        var changes = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges)
        {
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "ArrangementDimensionValidationResult"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "Arrangement"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "ArrangementValidationValues"),
        };

        this.Storage.MakeBatchChanges(changes);
    }

    public void CreateBrakingModule(string orderNumber, string moduleId, TypeOfConstruction constructionType,
        string defaultModuleName, string? moduleDeviceId = null)
    {
        // The order number fills the first and third slots of OrderNumbers, and the second slot is
        // passed as null.
        var orderNumbers = new OrderNumbers(orderNumber, null!, orderNumber);
        // Without the adapter, or without a series id for the module id, the method returns before
        // anything is created.
        var seriesId = _dbAdapterForFreqConv?.GetBrakingModuleDataById(moduleId)?.SeriesId;
        if (seriesId == null)
        {
            return;
        }

        // The series id in the context limits the configurator run. A result without a primary
        // order number also makes the method return, before any graph change.
        var context = new ConfigContext(new Dictionary<string, object>
        {
            { ConfigContextList.SeriesID, seriesId }
        });
        var configResult =
            _configurator?.StartConfiguration(orderNumbers, context, TstServices?.CultureProvider?.GetCurrentCulture(), CancellationToken.None);
        if (configResult?.OrderNumbers?.PrimaryOrderNumber == null)
        {
            return;
        }

        var sizerCommand = new SizerCommand("ID_Command_DCLink_BrakingModulChanged", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);

            // When an existing module is being replaced, its container is removed first. The
            // container list is copied with ToList before the removals.
            if (this.ReadOnlyDCLink.GetContainers() is { } containers && moduleDeviceId != null)
            {
                foreach (var container in containers.ToList())
                {
                    if (container.Id == moduleDeviceId)
                    {
                        writable.Remove(container);
                    }
                }
            }

            // The configurator's order numbers, not the passed order number, are stored on the new
            // module.
            BrakingModuleFactory.CreateBrakingModule(writable, configResult.OrderNumbers, moduleId, constructionType,
                defaultModuleName);
        });
        sizerCommand.Execute();
    }

    public void RemoveBrakingModule(string deviceId)
    {
        var sizerCommand = new SizerCommand("ID_Command_DCLink_BrakingModulChanged", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);

            // Only the first container with the id is removed, after which the arrangement adapter
            // repairs the arrangement. When no container matches, the command changes nothing.
            foreach (var container in this.ReadOnlyDCLink.GetContainers())
            {
                if (container.Id == deviceId)
                {
                    writable.Remove(container);

                    _dcLinkArrangementAdapter.FixArrangementIfItHasIssues(writable);
                    break;
                }
            }
        });
        sizerCommand.Execute();
    }

    public void SetValidationStateForTotalCapacitanceCalculation(ValidationState validationState)
    {
        this.Storage.SetValue(this.ReadOnlyDCLink, "CalculateTotalCapacitanceValidationState", (int)validationState);
    }

    public void DeleteValidationStateForTotalCapacitanceCalculation()
    {
        this.Storage.Remove(this.ReadOnlyDCLink, "CalculateTotalCapacitanceValidationState");
    }

    public void SetCalculatedTotalCapacitanceValues(CalculateTotalCapacitanceResult calculateTotalCapacitanceResult)
    {
        // Both parts are serialized with Json.NET and written in one batch. The getters below
        // return new empty objects when a key is missing.
        var serializedValues = JsonConvert.SerializeObject(calculateTotalCapacitanceResult.CalculatedValues);
        var serializedCapacitances = JsonConvert.SerializeObject(calculateTotalCapacitanceResult.CapacitancesByAxis);

        var changes = new[]
        {
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "CalculatedTotalCapacitanceValues",
                serializedValues),
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "CalculatedCapacitanceByAxis",
                serializedCapacitances)
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void DeleteCalculatedTotalCapacitanceValues()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "CalculatedTotalCapacitanceValues"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "CalculatedCapacitanceByAxis")
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public ValidationState GetValidationStateForTotalCapacitanceCalculation()
    {
        // Returns default(ValidationState) when the key is missing.
        return this.Storage.TryGetValue<int>(this.ReadOnlyDCLink, "CalculateTotalCapacitanceValidationState",
            out int validationStateValue)
            ? (ValidationState)validationStateValue
            : default;
    }

    public CalculatedTotalCapacitanceValues GetCalculatedTotalCapacitanceValues()
    {
        return this.Storage.TryGetValue<string>(this.ReadOnlyDCLink, "CalculatedTotalCapacitanceValues",
            out var serializedValues)
            ? JsonConvert.DeserializeObject<CalculatedTotalCapacitanceValues>(serializedValues!)!
            : new CalculatedTotalCapacitanceValues();
    }

    public Dictionary<string, double> GetDeviceCapacitancesByAxis()
    {
        return this.Storage.TryGetValue<string>(this.ReadOnlyDCLink, "CalculatedCapacitanceByAxis",
            out var serializedCapacitances)
            ? JsonConvert.DeserializeObject<Dictionary<string, double>>(serializedCapacitances!)!
            : new Dictionary<string, double>();
    }

    public void SetValidationResultForBrakingResistor(ValidationResult validationResult,
        ValidateDcLinkBrakingResistorResult result)
    {
        // The detailed result is serialized and stored next to the overall result in one batch,
        // and DeleteValidationResultForBrakingResistor removes both keys.
        var serializedResult = SerializationHelperCommons.SerializeData(result);
        var changes = new[]
        {
            PersistentStorageChange.SetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidationResult",
                (int)validationResult),
            PersistentStorageChange.SetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidation", serializedResult),
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void SetValidationStateForBrakingResistor(ValidationState validationState)
    {
        this.Storage.SetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidationState", (int)validationState);
    }

    public void DeleteValidationStateForBrakingResistor()
    {
        this.Storage.Remove(ReadOnlyDCLink, "DcLinkBrakingResistorValidationState");
    }

    public void DeleteValidationResultForBrakingResistor()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(ReadOnlyDCLink, "DcLinkBrakingResistorValidationResult"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "DcLinkBrakingResistorValidation"),
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public ILineModule CreateLineModule()
    {
        // Assigned inside the command action and read only after Execute returns, so the new
        // device id is taken from the finished command.
        IDevice? newDevice = null;
        var command = new SizerCommand("ID_AddLineModule", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);
            var writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
            var factory = new LineModuleDeviceFactory(this.TstServices.NameService, writeVersionInfo);
            newDevice = factory.CreateDevice(writable, "ID_LineModule");

            // The new device is entered into the arrangement order without a position.
            _dcLinkArrangementAdapter.AddArrangementOrderInformation(writable, newDevice.Id, null);
        });
        command.Execute();

        // The wrapper comes from GetLineModules, so it also enters the wrapper cache.
        return this.GetLineModuleById(newDevice!.Id)!;
    }

    public void CreateControlSupplyModule(ICsmTemporaryIdProvider csmTemporaryIdProvider, IEnumerable<ArrangementOrderData> orderData)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_AddControlSupplyModule", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);
            var writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);

            // When no writer is returned, nothing is created.
            if (writable is null)
            {
                return;
            }

            // The CSM group is created on first use and reused after that.
            var csmGroup = writable.GetGroups().FirstOrDefault(x => x.IsCsmGroup());
            if (csmGroup is null)
            {
                csmGroup = new CsmGroupFactory(this.TstServices.NameService, writeVersionInfo)
                               .CreateGroup(writable, "Sizer_ID_Csms");
            }

            var csmDevice = new CsmDeviceFactory(this.TstServices.NameService, writeVersionInfo, _dbAdapterForCsm)
                .CreateDevice(csmGroup, "Sizer_ID_Csm");

            // The order data may hold one entry with a temporary CSM id. That entry is replaced by
            // one at the same column and row that carries the new device id. SingleOrDefault
            // throws if more than one temporary entry is present.
            var temporarySizerCsmId = orderData.SingleOrDefault(x => csmTemporaryIdProvider.IsTemporaryCsmId(x.Id));
            var copy2 = orderData.ToList();
            if(temporarySizerCsmId is not null)
            {
                var newPosition = new ArrangementOrderData(temporarySizerCsmId.Column, temporarySizerCsmId.Row, csmDevice.Id);
                copy2.Remove(temporarySizerCsmId);
                copy2.Add(newPosition);
            }

            // Passing true skips the 24V reset update inside WriteOrderData; the next line runs it
            // explicitly, once the new device exists.
            WriteOrderData(copy2, writable, graphAccessor, true);

            this.SetIs24VResetNecessary(writable);
        });
    }

    public void DeleteControlSupplyModule(string id, IEnumerable<ArrangementOrderData> orderData, int splitterProductCountModifier)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_AddControlSupplyModule", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);
            if (writable is null)
            {
                return;
            }

            var csmGroup = writable.GetGroups().FirstOrDefault(x => x.IsCsmGroup());
            if (csmGroup is null)
            {
                return;
            }

            // First throws when the group has no device with the id.
            var csmDevice = csmGroup.GetDevices().First(x => x.Id == id);
            csmGroup.Remove(csmDevice);

            WriteOrderData(orderData, writable, graphAccessor, true);
            // The splitter modifier adjusts the count of DC link adapters (one per splitter) together
            // with the removal.
            AddClearanceAdapter(splitterProductCountModifier, writable, ClearanceType.Adapter);
        });
    }

    public double? GetArrangementMaxWidth()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkArrangementMaxWidth");
    }

    public double? GetArrangementMaxHeight()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkArrangementMaxHeight");
    }

    public double? GetArrangementMaxDepth()
    {
        return ReadOnlyDCLink.RestoreDouble("DCLinkArrangementMaxDepth");
    }

    /// <summary>
    /// Rebuilds the result from the stored parts. Missing flags read as false, and missing parts
    /// become new empty objects. The returned object itself is always newly created.
    /// </summary>
    public ValidateDcLinkArrangementResult GetValidationResultForArrangement()
    {
        return new ValidateDcLinkArrangementResult
        {
            DimensionValidationResult = GetDimensionValidationResult(),
            ValidationFlags = new ValidationFlags
            {
                ClearancePositionError = GetValidationFlagFromStorage("ClearancePositionError"),
                BridgesPackCountWarning = GetValidationFlagFromStorage("BridgesPackCountWarning"),
                InvalidInstallationError = GetValidationFlagFromStorage("InvalidInstallationError")
            },
            Arrangement = this.GetArrangement(),
            ValidationValues = this.GetArrangementValidationValues()
        };
    }

    private DimensionValidationResult GetDimensionValidationResult()
    {
        return this.Storage.TryGetValue<string>(this.ReadOnlyDCLink, "ArrangementDimensionValidationResult",
            out var serializedResult)
            ? JsonConvert.DeserializeObject<DimensionValidationResult>(serializedResult!)!
            : new DimensionValidationResult();
    }

    public ValidationValues GetArrangementValidationValues()
    {
        return this.Storage.TryGetValue<string>(this.ReadOnlyDCLink, "ArrangementValidationValues",
            out var serializedResult)
            ? JsonConvert.DeserializeObject<ValidationValues>(serializedResult!)!
            : new ValidationValues();
    }

    public ValidationState GetValidationStateForArrangement()
    {
        // A missing key yields default(ValidationState).
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DCLinkArrangementValidationState", out ValidationState result);
        return result;
    }

    public void DeleteValidationStateForArrangement()
    {
        this.Storage.Remove(this.ReadOnlyDCLink, "DCLinkArrangementValidationState");
    }

    public List<IBrakingModule> GetBrakingModules()
    {
        // Braking modules are containers of type BrakingModule. A null container list clears the
        // cache and returns an empty list.
        var containers = this.ReadOnlyDCLink.GetContainers()
            ?.Where(x => x.ContainerType == "BrakingModule").ToArray();
        if(containers == null)
        {
            this._brakingModules.Clear();
            return Enumerable.Empty<IBrakingModule>().ToList();
        }

        var newBrakingModules = new Dictionary<string, IBrakingModule>();
        foreach(var container in containers)
        {
            // Existing wrappers are reused by container id, and the cache is then replaced so that
            // removed containers drop out.
            if (!_brakingModules.TryGetValue(container.Id, out var brakingModule))
            {
                brakingModule = new BrakingModule(container, _dbAdapterForFreqConv);
            }
            newBrakingModules[container.Id] = brakingModule;
        }
        _brakingModules = newBrakingModules;
        return this._brakingModules.Values.ToList();
    }

    public ArticleData[] GetVsmArticleDataFromDcLink24V()
    {
        // Looks up the first Vsm24V container on the 24V device. With no device or no such
        // container, the result is an empty array.
        var vsm24VContainer = _readOnly24VDevice?.GetContainers().FirstOrDefault(cont => cont.ContainerType == "Vsm24V");
        return CreateArticleData(vsm24VContainer);
    }

    public ArticleData[] GetAimArticleDataFromDcLink24V()
    {
        var aim24VContainer = _readOnly24VDevice?.GetContainers().FirstOrDefault(cont => cont.ContainerType == "Aim24V");
        return CreateArticleData(aim24VContainer);
    }

    private static ArticleData[] CreateArticleData(IReadOnlyArticleContainer? container)
    {
        if (container == null)
        {
            return Array.Empty<ArticleData>();
        }

        // One entry per article, carrying the container id, the article id and the order number.
        return container.GetArticles().Select(article => new ArticleData()
        {
            ArticleContainerId = container.Id,
            ArticleId = article.Id,
            OrderNumber = article.Mlfb
        }).ToArray();
    }

    public ValidationState GetValidationStateForBrakingResistor()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidationState",
            out ValidationState validationState);
        return validationState;
    }

    public ValidationResult GetValidationResultForBrakingResistor()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidationResult",
            out ValidationResult validationState);
        return validationState;
    }

    public ValidateDcLinkBrakingResistorResult? GetBrakingResistorValidation()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkBrakingResistorValidation",
            out string validationResult);
        // The lookup outcome is ignored, so a missing key passes null to DeserializeData.
        return validationResult.DeserializeData<ValidateDcLinkBrakingResistorResult>();
    }

    public ValidationState GetValidationStateForDcLinkCapacitance()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidationState",
            out ValidationState validationState);
        return validationState;
    }

    public ValidationResult GetValidationResultForDcLinkCapacitance()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidationResult",
            out ValidationResult validationState);
        return validationState;
    }

    public ValidateDcLinkCapacitanceResult? GetDcLinkCapacitanceValidation()
    {
        this.Storage.TryGetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidation",
            out string validationResult);
        return validationResult.DeserializeData<ValidateDcLinkCapacitanceResult>();
    }

    public void SetValidationResultForDcLinkCapacitance(ValidationResult validationResult,
        ValidateDcLinkCapacitanceResult result)
    {
        var serializedResult = SerializationHelperCommons.SerializeData(result);
        // Each capacitance flag sets its key to true when raised and removes the key otherwise, so
        // an absent key reads as false.
        var changes = new List<PersistentStorageChange>
        {
            PersistentStorageChange.SetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidationResult", (int)validationResult),
            PersistentStorageChange.SetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidation", serializedResult),
            result.ValidationFlags.ExcessCapacitorModules
                ? PersistentStorageChange.SetValue(ReadOnlyDCLink, "ExcessCapacitorModulesError", true)
                : PersistentStorageChange.Remove(ReadOnlyDCLink, "ExcessCapacitorModulesError"),
            result.ValidationFlags.IncompatibleMotorModule
                ? PersistentStorageChange.SetValue(ReadOnlyDCLink, "IncompatibleMotorModuleError", true)
                : PersistentStorageChange.Remove(ReadOnlyDCLink, "IncompatibleMotorModuleError"),
            result.ValidationFlags.IncompatibleLineModule
                ? PersistentStorageChange.SetValue(ReadOnlyDCLink, "IncompatibleLineModuleErrorRule", true)
                : PersistentStorageChange.Remove(ReadOnlyDCLink, "IncompatibleLineModuleErrorRule"),
            result.ValidationFlags.InsufficientDcLinkCapacitance
                ? PersistentStorageChange.SetValue(ReadOnlyDCLink, "InsufficientDcLinkCapacitanceError", true)
                : PersistentStorageChange.Remove(ReadOnlyDCLink, "InsufficientDcLinkCapacitanceError"),
        };

        this.Storage.MakeBatchChanges(changes);
    }

    public void SetValidationStateForDcLinkCapacitance(ValidationState validationState)
    {
        this.Storage.SetValue(ReadOnlyDCLink, "DcLinkCapacitanceValidationState", (int)validationState);
    }

    public void DeleteValidationStateForDcLinkCapacitance()
    {
        this.Storage.Remove(ReadOnlyDCLink, "DcLinkCapacitanceValidationState");
    }

    public void DeleteValidationResultForDcLinkCapacitance()
    {
        // Removes every key that SetValidationResultForDcLinkCapacitance writes, including the
        // four flag keys.
        var changes = new[]
        {
            PersistentStorageChange.Remove(ReadOnlyDCLink, "DcLinkCapacitanceValidationResult"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "DcLinkCapacitanceValidation"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "ExcessCapacitorModulesError"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "IncompatibleMotorModuleError"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "IncompatibleLineModuleErrorRule"),
            PersistentStorageChange.Remove(ReadOnlyDCLink, "InsufficientDcLinkCapacitanceError"),
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public bool? GetMeanBrakingPowerEnabled()
    {
        return this.ReadOnlyDCLink.RestoreBool("MeanBrakingPowerEnabled");
    }

    public void SetMeanBrakingPowerEnabled(bool isMeanBrakingPowerChecked)
    {
        // The comparison is made with the nullable stored value, so a value that was never stored
        // always differs and is written.
        if (isMeanBrakingPowerChecked == this.GetMeanBrakingPowerEnabled())
        {
            return;
        }

        new SizerCommand("Sizer_ID_Command_Enable_Mean_Braking_Power", graph =>
        {
            graph.GetWriter(this.ReadOnlyDCLink).StoreBool("MeanBrakingPowerEnabled", isMeanBrakingPowerChecked);
        }).Execute();
    }

    public ValidationResult GetCommonValidationResult()
    {
        // Combines the general, power data and power suitability results through GetSumState;
        // these are the same three sources that GetCommonValidationState uses.
        var results = new List<ValidationResult>() { this.GetValidationResult(), this.GetValidationResultForPowerData(), this.GetValidationResultForDcLinkPowerSuitability() };
        return results.GetSumState();
    }

    public ValidationState GetValidationStateForDcLinkPowerSuitability()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationState", out ValidationState value);
        return value;
    }

    public ValidationResult GetValidationResultForDcLinkPowerSuitability()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationResult", out int value);
        return (ValidationResult)value;
    }

    public void SetValidationStateForDcLinkPowerSuitability(ValidationState validationState)
    {
        if (validationState != GetValidationStateForDcLinkPowerSuitability())
        {
            this.Storage.SetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationState", (int)validationState);
        }
    }

    public void DeleteValidationStateForDcLinkPowerSuitability()
    {
        this.Storage.Remove(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationState");
    }

    public void DeleteValidationResultForDcLinkPowerSuitability()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationResult"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValues"),
            PersistentStorageChange.Remove(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValuesValidation"),
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public void SetPowerSuitabilityValidationResult(ValidateDcLinkPowerSuitabilityResult result)
    {
        // The result and both serialized value sets are written in one batch.
        // DeleteValidationResultForDcLinkPowerSuitability removes the same three keys.
        var changes = new[]
        {
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValidationResult",
                (int)result.PowerSuitabilityValidationResult),
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValues",
                result.PowerSuitabilityValues.SerializeData()),
            PersistentStorageChange.SetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValuesValidation",
                result.PowerSuitabilityValuesValidation.SerializeData()),
        };
        this.Storage.MakeBatchChanges(changes);
    }

    public CalculatedPowerValues? GetDcLinkPowerSuitabilityValues()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValues",
            out string serializedValue);

        return serializedValue.DeserializeData<CalculatedPowerValues>();
    }

    public CalculatedPowerValuesValidation? GetDcLinkPowerSuitabilityValuesValidation()
    {
        this.Storage.TryGetValue(this.ReadOnlyDCLink, "DcLinkPowerSuitabilityValuesValidation",
            out string serializedValue);

        return serializedValue.DeserializeData<CalculatedPowerValuesValidation>();
    }

    public bool CheckLineModuleDeviceExistence(string deviceId)
    {
        // Both the device type and the id must match.
        return this.ReadOnlyDCLink.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString() && x.Id == deviceId) != null;
    }

    public ILineModule? GetLineModuleById(string deviceId)
    {
        return this.GetLineModules()?.FirstOrDefault(d => d.Id.Equals(deviceId));
    }

    IReadOnlyLineModule? IReadOnlyDCLink.GetLineModuleById(string deviceId)
    {
        return this.GetLineModuleById(deviceId);
    }

    public IEnumerable<Clearance> GetClearances()
    {
        return this.ReadOnlyDCLink.RestoreListJson<Clearance>("DcLinkClearances");
    }

    public void InsertClearance(Clearance clearance, IEnumerable<ArrangementOrderData> orderData)
    {
        SizerCommand.CreateAndExecute("ID_Command_DCLink_InsertClearance", graph =>
        {
            var writable = graph.GetWriter(this.ReadOnlyDCLink);

            // The clearance list is a JSON list on the DC link and is rewritten in full.
            var clearances = this.GetClearances().ToList();
            clearances.Add(clearance);
            writable.StoreListJson("DcLinkClearances", clearances);

            // Passing false lets WriteOrderData update the 24V reset flag.
            WriteOrderData(orderData, writable, graph, false);

            // The adapter articles grow by the article count of the clearance type.
            AddClearanceAdapter(clearance.Type.GetArticleCount(), writable, clearance.Type);
        });
    }

    public void EditClearance(Clearance clearance)
    {
        // Read outside the command. If the stored clearance with the same id equals the new one,
        // no command runs.
        var clearances = this.GetClearances().ToList();

        var editedClearance = clearances.FirstOrDefault(clr => clr.Id == clearance.Id);
        if (clearance.Equals(editedClearance))
        {
            return;
        }

        SizerCommand.CreateAndExecute("Sizer_ID_Command_DCLink_EditClearance", graph =>
        {
            var writable = graph.GetWriter(this.ReadOnlyDCLink);

            clearances.Remove(editedClearance);
            clearances.Add(clearance);
            writable.StoreListJson("DcLinkClearances", clearances);

            // The list is saved in every case. Adapter articles change only when the type changed:
            // the old type's count is subtracted and the new type's count is added.
            if (clearance.Type == editedClearance.Type)
            {
                return;
            }

            AddClearanceAdapter(editedClearance.Type.GetArticleCount() * -1, writable, editedClearance.Type);
            AddClearanceAdapter(clearance.Type.GetArticleCount(), writable, clearance.Type);
        });
    }

    public void DeleteClearance(string id, IEnumerable<ArrangementOrderData> orderData)
    {
        SizerCommand.CreateAndExecute("ID_Command_DCLink_DeleteClearance", graph =>
        {
            var writable = graph.GetWriter(this.ReadOnlyDCLink);

            var clearances = this.GetClearances().ToList();
            // Matched by the string form of the id; First throws when nothing matches.
            var clearanceToRemove = clearances.First(x => x.Id.ToString() == id);
            clearances.Remove(clearanceToRemove);

            writable.StoreListJson("DcLinkClearances", clearances);

            WriteOrderData(orderData, writable, graph, false);

            AddClearanceAdapter(clearanceToRemove.Type.GetArticleCount() * -1, writable, clearanceToRemove.Type);
        });
    }

    public void SetArrangementOrderInformation(IEnumerable<ArrangementOrderData> orderData, int splitterProductCountModifier)
    {
        SizerCommand.CreateAndExecute("ID_Command_DCLink_ArrangementOrderChange", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);
            // Empty order data removes the arrangement and bridges pack containers instead of
            // writing any order data.
            if (orderData.Any())
            {
                WriteOrderData(orderData, writable, graphAccessor, false);
                // The DC link adapter count (one per splitter) is adjusted only when order data is written.
                AddClearanceAdapter(splitterProductCountModifier, writable, ClearanceType.Adapter);
            }
            else
            {
                var arrangementAndClearance = writable.GetContainers().Where(ac => ac.ContainerType == "DcLinkArrangement" || ac.ContainerType == "DCLinkBridgesPack").ToArray();
                writable.Remove(arrangementAndClearance);
            }
        });
    }

    private static void AddClearanceAdapter(int count, IExtensibleGroup dcLink, ClearanceType type)
    {
        // A zero count means no change, so the container is left as it is.
        if (count == 0)
        {
            return;
        }

        // Current counts per order number are read from the existing container, which is then
        // removed and recreated with the adjusted counts. Example: articles A, A, B and a type
        // with order number A and count -1 give A: 1 and B: 1.
        var clearanceContainer = dcLink.GetContainers().FirstOrDefault(ac => ac.ContainerType == "DcLinkArrangement");
        Dictionary<string, int> articles = new();

        if (clearanceContainer != null)
        {
            articles = clearanceContainer.GetArticles().GroupBy(x => x.Mlfb).ToDictionary(x => x.Key, x => x.Count());

            dcLink.Remove(clearanceContainer);
        }

        clearanceContainer = dcLink.CreateContainer("DcLinkArrangement");

        var mlfb = type.GetMlfb();
        // An order number that is not yet present is added with the given count.
        if (articles.ContainsKey(mlfb))
        {
            articles[mlfb] += count;
        }
        else
        {
            articles.Add(mlfb,count);
        }

        // Every entry is stored as accessory material.
        var articleWithQuantities = articles.Select(x => new ArticleWithQuantity(x.Key, ArticleType.AccessoryMaterial, x.Value));

        ArticleSerializationHelper.StoreArticlesInArticleContainer(clearanceContainer, articleWithQuantities);
    }

    private void WriteOrderData(IEnumerable<ArrangementOrderData> orderInfos, IExtensibleGroup dcLink, IGraph graph, bool isCsmRelatedChange)
    {
        var clearanceOrderData = new List<ArrangementOrderData>(10);
        foreach (var orderInfo in orderInfos)
        {
            // Entries whose id contains a hyphen are treated as clearance entries and saved
            // together in one call. All other entries go one by one through the arrangement
            // adapter, together with the change dispatcher.
            if (!orderInfo.Id.Contains('-'))
            {
                _dcLinkArrangementAdapter.SaveArrangementInfo(orderInfo, dcLink, _graphChangeDispatcher, graph);
            }
            else
            {
                clearanceOrderData.Add(orderInfo);
            }
        }

        DcLinkArrangementAdapter.SaveClearanceOrderData(clearanceOrderData, dcLink);

        // For CSM changes the caller updates the 24V reset flag itself.
        if(!isCsmRelatedChange)
        {
            this.SetIs24VResetNecessary(dcLink);
        }
    }

    private void SetIs24VResetNecessary(IExtensibleGroup dcLink)
    {
        // The flag is set when the 24V device has any consumer group, or when any control supply
        // module lists a consumer other than itself, because its own id is removed from its
        // consumer ids. Otherwise the flag is deleted.
        var consumerGroups = this.Get24VConsumerGroups();
        var csmConsumers = this.GetControlSupplyModuleGroup()?.GetControlSupplyModules()
            .SelectMany(x => x.Get24VConsumerGroup().ConsumerIds.Remove(x.Id));

        var containsCsms = csmConsumers?.Any() == true;
        if (consumerGroups.Any() || containsCsms)
        {
            dcLink.StoreBool("Is24VResetNecessary", true);
        }
        else
        {
            dcLink.DeleteBool("Is24VResetNecessary");
        }
    }

    public IReadOnlyList<IReadOnlyList<ArrangementItem>> GetArrangement()
    {
        IReadOnlyList<IReadOnlyList<ArrangementItem>>? result = null;
        // A missing key, or a null deserialization result, returns an empty list.
        if (Storage.TryGetValue(ReadOnlyDCLink, "Arrangement", out string value))
        {
            result = JsonConvert.DeserializeObject<IReadOnlyList<IReadOnlyList<ArrangementItem>>>(value);
        }

        return result ?? Array.Empty<IReadOnlyList<ArrangementItem>>();
    }

    public IEnumerable<ArrangementOrderData> GetArrangementOrderData()
    {
        return _dcLinkArrangementAdapter.GetArrangementOrder(ReadOnlyDCLink);
    }

    public IEnumerable<ArticleWithQuantity> GetArticles()
    {
        // Arrangement, bridges pack and braking module articles are restored with their
        // quantities. Capacitor module articles are passed together to ConstructArticle and
        // appended.
        var articles = this.ReadOnlyDCLink.GetContainers().Where(ac => ac.ContainerType == "DcLinkArrangement" || ac.ContainerType == "DCLinkBridgesPack" || ac.ContainerType == "BrakingModule")
                         .SelectMany(ArticleSerializationHelper.RestoreArticlesInArticleContainer).ToList();
        var relevantArticlesFromCapacitorModule = this.ReadOnlyDCLink.GetContainers().Where(ac => ac.ContainerType == "CapacitorModule")
            .SelectMany(ac => ac.GetArticles()).ToArray();
        articles.AddRange(ArticleSerializationHelper.ConstructArticle(relevantArticlesFromCapacitorModule));
        return articles;
    }

    public void SetAdditionalPowers(List<AdditionalPower> additionalPowers)
    {
        // Lists that are equal element by element write nothing.
        if (GetAdditionalPowers().SequenceEqual(additionalPowers))
        {
            return;
        }

        SizerCommand.CreateAndExecute("ID_Command_DCLink_AdditionalPowerChanged", graphAccessor =>
        {
            graphAccessor.GetWriter(ReadOnlyDCLink).StoreList("DcLinkAdditionalPowers", additionalPowers);
        });
    }

    public List<AdditionalPower> GetAdditionalPowers()
    {
        return ReadOnlyDCLink.RestoreList<AdditionalPower>("DcLinkAdditionalPowers");
    }

    public bool GetIs24VResetNecessary()
    {
        return ReadOnlyDCLink.RestoreBool("Is24VResetNecessary") ?? false;
    }

    public void CreateDCLinkBridgesPack(int count)
    {
        // An unchanged count does nothing. Otherwise every bridges pack article is removed and the
        // requested count created, so the count is replaced, not added to.
        if (GetOrderedDCLinkBridgesPackCount() == count)
        {
            return;
        }

        SizerCommand.CreateAndExecute("Sizer_ID_Command_DCLink_AddDcLinkBridges", graph =>
        {
            var manager = new DcLinkBridgesPackManager(graph.GetWriter(this.ReadOnlyDCLink));
            manager.RemoveAll();
            manager.CreateDcLinkBridgeArticle(count);
        });
    }

    public void RemoveAllDCLinkBridgesPack()
    {
        // No ordered bridges packs means there is nothing to remove, so no command runs.
        if (GetOrderedDCLinkBridgesPackCount() == 0)
        {
            return;
        }

        SizerCommand.CreateAndExecute("Sizer_ID_Command_DCLink_DeleteDcLinkBridges", graph =>
        {
            var manager = new DcLinkBridgesPackManager(graph.GetWriter(this.ReadOnlyDCLink));
            manager.RemoveAll();
        });
    }

    public void ResetArrangementConfiguration()
    {
        // The arrangement reset and the DcLinkArrangementReset dispatch happen inside the same
        // command.
        SizerCommand.CreateAndExecute("Sizer_ID_Command_DCLink_ResetConfiguration", graphAccessor =>
        {
            var writable = graphAccessor.GetWriter(this.ReadOnlyDCLink);
            this._dcLinkArrangementAdapter.ResetArrangement(writable);
            this._graphChangeDispatcher.Dispatch(new DcLinkArrangementReset(graphAccessor, this.ReadOnlyDCLink));
        });
    }

    public bool GetShouldConsiderAdditionalPowersCheckStatus()
    {
        return ReadOnlyDCLink.RestoreBool("DcLinkShouldConsiderAdditionalPowers") ?? false;
    }

    public void SetShouldConsiderAdditionalPowersCheckStatus(bool shouldConsiderAdditionalPowers)
    {
        if (GetShouldConsiderAdditionalPowersCheckStatus() == shouldConsiderAdditionalPowers)
        {
            return;
        }

        SizerCommand.CreateAndExecute("ID_Command_DcLink_ShouldConsiderAdditionalPowersChange", graphAccessor =>
        {
            graphAccessor.GetWriter(ReadOnlyDCLink).StoreBool("DcLinkShouldConsiderAdditionalPowers", shouldConsiderAdditionalPowers);
        });
    }

    private bool GetValidationFlagFromStorage(string flagName)
    {
        // A flag that is missing reads as false.
        if (Storage.TryGetValue<bool>(ReadOnlyDCLink, flagName, out var value))
        {
            return value;
        }
        return false;
    }

    public void SetShowPowerComponents(bool showPowerComponents)
    {
        if (GetShowPowerComponents() == showPowerComponents)
        {
            return;
        }

        SizerCommand.CreateAndExecute("ID_Command_DcLink_ShowPowerComponentsChange", graphAccessor =>
        {
            graphAccessor.GetWriter(ReadOnlyDCLink).StoreBool("DcLinkShowPowerComponents", showPowerComponents);
        });
    }

    public bool GetShowPowerComponents()
    {
        // Defaults to true when never set, while the other bool settings here default to false.
        return ReadOnlyDCLink.RestoreBool("DcLinkShowPowerComponents") ?? true;
    }

    public int GetOrderedDCLinkBridgesPackCount()
    {
        // Adds up article quantities across all bridges pack containers.
        return this.ReadOnlyDCLink.GetContainers().Where(ac => ac.ContainerType == "DCLinkBridgesPack")
            .SelectMany(x => ArticleSerializationHelper.RestoreArticlesInArticleContainer(x)).Sum(x => x.Quantity);
    }

    public string GetProjectPath()
    {
        return ProjectPathHelper.GetProjectPathAsString(ReadOnlyDCLink.GetParent(), ReadOnlyDCLink.GetName());
    }

    public IEnumerable<ArticleWithQuantity> GetTerminalAdapterArticles()
    {
        // Terminal adapter articles are counted per order number.
        return this.ReadOnlyDCLink.GetContainers().Where(x => x.ContainerType == "DcLink24VOrderableTerminalAdapter")
                    .SelectMany(x => x.GetArticles())
                    .GroupBy(x => x.Mlfb, (key, articles) => new ArticleWithQuantity(key, ArticleType.AccessoryMaterial, articles.Count()));
    }

    public IReadOnlyDictionary<string, TerminalAdapterPosition> GetTerminalAdapters()
    {
        // Combines the terminal adapters of the 24V consumer groups with those of the control
        // supply modules, keeping only connections that have an adapter. ToDictionary throws on a
        // repeated item id. With no 24V device the whole chain is null and an empty dictionary is
        // returned, without the CSM adapters.
        var csmTerminalAdapters = GetCsmTerminalAdapters();
        return this._readOnly24VDevice?.GetContainers().Where(x => x.ContainerType == "DcLink24VConsumerGroup")
            .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters), (_, connection) => connection)
            .Where(PortConfigurationHelpers.HasTerminalAdapter)
            .Select(x =>
            {
                var terminalAdapter = x.GetTerminalAdapter();
                // Uses the default position when the connection yields no adapter object.
                return (itemId: x.Target.Id, position: terminalAdapter?.Position ?? default);
            })
            .Concat(csmTerminalAdapters)
            .ToDictionary(x => x.itemId, x => x.position) ?? new Dictionary<string, TerminalAdapterPosition>();
    }

    private IEnumerable<(string itemId, TerminalAdapterPosition position)> GetCsmTerminalAdapters()
    {
        var csmGroup = GetControlSupplyModuleGroup();
        if (csmGroup == null)
        {
            return Enumerable.Empty<(string itemId, TerminalAdapterPosition position)>();
        }

        // Without a CSM group there are no CSM adapters to add.
        return csmGroup.GetControlSupplyModules().SelectMany(csm => csm.GetTerminalAdapters());
    }

    public IEnumerable<ConsumerGroup> Get24VConsumerGroups()
    {
        // Each consumer group lists the target ids of its terminal adapter connections. With no
        // 24V device the result is empty.
        return this._readOnly24VDevice?.GetContainers()
                    .Where(x => x.ContainerType == "DcLink24VConsumerGroup")
                    .Select(x => new ConsumerGroup(x.Id, x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters).Select(a => a.Target.Id).ToImmutableArray())) ?? [];
    }

    public void SaveEditedConsumerGroups(ImmutableArray<DcLink24VConsumer> consumerGroups)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_Edit24VBridge", graph =>
        {
            // Maps each consumer group's first logical connection by target id. First throws for a
            // container without connections, and ToDictionary throws on repeated targets.
            var consumerConnections = this._readOnly24VDevice?.GetContainers()
                                          .Where(x => x.ContainerType == "DcLink24VConsumerGroup")
                                          .Select(x => x.GetLogicalConnections().First())
                                          .ToDictionary(x => x.Target.Id)
                                      ?? new Dictionary<string, ILogicalConnection>();

            // The writable containers of the 24V device, keyed by id, so that articles can be
            // changed.
            var containers = graph.GetWriter(this._readOnly24VDevice)?.GetContainers()
                                 .ToDictionary(x => x.Id)
                             ?? new Dictionary<string, IArticleContainer>();


            // Splitters and placeholder clearances are skipped, and so are consumer groups whose
            // source already has terminal adapter connections. For every other item, each
            // connection of its consumer group container is removed together with any terminal
            // adapter article.
            foreach (var group in consumerGroups.SelectMany(x => x.Items).Where(x => x.TypeInfo.MainType != ArrangementItemType.Splitter && x.TypeInfo.SubType is not ClearanceType.Placeholder &&
            !(x is ConsumerGroup && consumerConnections.Values.Any(y => y.Source.Id == x.Id && y.Source?.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters).Any() == true))))
            {
                var containerId = group.ConsumerGroupId;
                // An item whose consumer group container is not found is skipped.
                if(!containers.TryGetValue(containerId, out var container))
                {
                    continue;
                }

                foreach(var logicalConnection in container.GetLogicalConnections())
                {
                    RemoveTerminalAdapterIfExists(containers, logicalConnection);
                }
            }
        });
    }

    private TerminalAdapter? RemoveTerminalAdapterIfExists(Dictionary<string, IArticleContainer> consumerGroups, ILogicalConnection connection)
    {
        // The adapter is read before Disconnect, and the connection is then removed whether or not
        // an adapter exists.
        var terminalAdapter = connection.GetTerminalAdapter();
        connection.Disconnect();
        if (terminalAdapter is not null)
        {
            // All articles of the source container are removed and recreated one fewer, using the
            // first article's order number: three articles become two, and one becomes none. The
            // indexer throws if the source container is not in the dictionary.
            var consumerGroup = consumerGroups[connection.Source.Id];
            var articles = consumerGroup.GetArticles().ToArray();
            consumerGroup.Remove(articles);
            var amount = articles.Length - 1;
            if (amount > 0)
            {
                consumerGroup.CreateArticles(articles[0].Mlfb, amount);
            }
        }

        return terminalAdapter;
    }

    public void SaveGeneratedConsumerGroups(ImmutableArray<DcLink24VConsumer> consumerGroups)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_Generate24V", graph =>
        {
            // The existing configuration is removed first, so the generated groups replace it
            // rather than extend it.
            RemoveConsumerGroups(graph);
            // Throws InvalidOperationException when the DC link or its 24V device cannot be
            // written, which aborts the command.
            var dcLink = graph.GetWriter(this.ReadOnlyDCLink) ?? throw new InvalidOperationException("DC link not found.");
            var readOnly24V = this._readOnly24VDevice ?? throw new InvalidOperationException("DC link 24V device not found.");
            var device24V = graph.GetWriter(readOnly24V) ?? throw new InvalidOperationException("DC link 24V device not found.");
            foreach (var consumerGroup in consumerGroups)
            {
                // Each generated group gets a new container with a port, plus a wrapper used to
                // connect its consumers.
                var (container, connectionWrapper) = device24V.CreateConsumerGroup();

                container.CreatePort();

                foreach(var consumer in consumerGroup.Items)
                {
                    TerminalAdapter? terminalAdapter = null;
                    if(consumer.HasTerminalAdapter())
                    {
                        // isAdditional is the negation of the helper's result for the first line
                        // module's id. An orderable terminal adapter article is created on the DC
                        // link only when isAdditional is false.
                        var isAdditional = !PortConfigurationHelpers.IsAdditionalTerminalAdapter(
                            this.GetLineModules().FirstOrDefault()?.Id, dcLink);
                        terminalAdapter = new TerminalAdapter(consumer.TerminalAdapterPosition!.Value, isAdditional);
                        if (!isAdditional)
                        {
                            dcLink.CreateOrderableArticle();
                        }
                    }

                    // Every consumer is connected. The terminal adapter parameters are set only
                    // when the consumer has an adapter; otherwise null is passed.
                    connectionWrapper.Connect(graph, consumer.Id, PortConfigurationHelpers.SetConnectionParameters(terminalAdapter));
                }
            }
        });
    }

    public void DeleteConsumerGroups()
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_Delete24V", RemoveConsumerGroups);
    }

    private void RemoveConsumerGroups(IGraph graph)
    {
        // Clears the terminal adapter configuration, removes the consumers of each control supply
        // module and deletes the 24V reset flag, all in the caller's command.
        var dcLink = graph.GetWriter(ReadOnlyDCLink)!;
        PortConfigurationHelpers.RemoveAllTerminalAdapterConfigurations(dcLink);
        foreach (var controlSupplyModule in GetControlSupplyModuleGroup()?.GetControlSupplyModules() ??
                                            Array.Empty<IControlSupplyModule>())
        {
            controlSupplyModule.RemoveConsumersFromConsumerGroupInTransaction(graph);
        }

        dcLink.DeleteBool("Is24VResetNecessary");
    }

    public void AddTerminalAdapter(string itemId, TerminalAdapterPosition position, DcLink24VConsumer? newConsumerGroup)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_InsertTerminalAdapter", graph =>
        {
            var writer = graph.GetWriter(this.ReadOnlyDCLink)!;

            var isAdditional = !PortConfigurationHelpers.IsAdditionalTerminalAdapter(
                    this.GetLineModules().FirstOrDefault()?.Id, writer);

            if(newConsumerGroup is not null)
            {
                // Consumers that move into a new group are first disconnected from whichever 24V
                // consumer group holds them.
                var newConsumers = newConsumerGroup.Items.Select(x => x.Id).ToArray();
                var connectionsToDelete = this._readOnly24VDevice?.GetContainers()
                               .Where(x => x.ContainerType == "DcLink24VConsumerGroup")
                               .SelectMany(x => x.GetLogicalConnections()).IntersectBy(newConsumers, connection => connection.Target.Id);

                foreach(var connection in connectionsToDelete?.ToArray()??[])
                {
                    connection.Disconnect();
                }

                PortConfigurationHelpers.CreateConfigurationForTst24VView(graph, writer, newConsumers, isAdditional, position);
            }
            else
            {
                // Without a new group, the item's existing connection is searched in the 24V
                // consumer groups and in the consumer group containers of the control supply
                // modules. With no 24V device the search finds nothing, so a new configuration is
                // created.
                var controlSupplyModules =
                    this.GetControlSupplyModuleGroup()?.GetControlSupplyModules()
                        .Select(csm => graph.GetArticleContainer(csm.Get24VConsumerGroup().ArticleContainerId)) ??
                    Array.Empty<IArticleContainer>();

                var logicalConnection = this._readOnly24VDevice?.GetContainers()
                        .Where(x => x.ContainerType == "DcLink24VConsumerGroup").Concat(controlSupplyModules)
                        .SelectMany(x => x.GetLogicalConnections())
                        .FirstOrDefault(x => x.Target.Id == itemId);

                if(logicalConnection is not null)
                {
                    PortConfigurationHelpers.AddTerminalAdapterToExistingConsumerGroup(logicalConnection, graph, position, isAdditional);
                }
                else
                {
                    PortConfigurationHelpers.CreateConfigurationForTst24VView(graph, writer, itemId, isAdditional, position);
                }
            }

            // As in SaveGeneratedConsumerGroups, the orderable article is added only for a
            // non-additional adapter.
            if (!isAdditional)
            {
                writer.CreateOrderableArticle();
            }

        });
    }

    public void ExchangeTerminalAdapter(string itemId, TerminalAdapterPosition newTaPosition)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_ExchangeTerminalAdapter", graph =>
        {
            // Single throws unless exactly one terminal adapter connection targets the item.
            var logicalConnection = this._readOnly24VDevice?.GetContainers()
                 .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters))
                    .Single(x => x.Target.Id == itemId);

            var terminalAdapter = logicalConnection?.GetTerminalAdapter();
            if(terminalAdapter is null)
            {
                return;
            }

            // A copy with only the position changed, so the additional flag and any other adapter
            // data carry over.
            var newTerminalAdapter = terminalAdapter with { Position = newTaPosition };

            PortConfigurationHelpers.SetTerminalAdapter(logicalConnection, newTerminalAdapter);

        });
    }

    public void DeleteTerminalAdapter(string itemId)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_DcLink_DcLink24V_RemoveTerminalAdapter", graph =>
        {
            // Single throws unless exactly one terminal adapter connection targets the item.
            var logicalConnection = this._readOnly24VDevice?.GetContainers()
                .SelectMany(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters))
                .Single(x => x.Target.Id == itemId);

            PortConfigurationHelpers.RemoveTerminalAdapterConfiguration(logicalConnection, graph);
        });
    }

    public IControlSupplyModuleGroup? GetControlSupplyModuleGroup()
    {
        // A new wrapper around the first CSM child group is created on every call; null when no
        // such group exists.
        var writeableChild = this.ReadOnlyDCLink.GetGroups().FirstOrDefault(x => x.IsCsmGroup()) as IReadOnlyExtensibleGroup;
        if (writeableChild != null)
        {
            var result = new ControlSupplyModuleGroup(writeableChild, this.TstServices);
            return result;
        }

        return null;
    }

    IReadOnlyControlSupplyModuleGroup? IReadOnlyDCLink.GetControlSupplyModuleGroup()
    {
        return this.GetControlSupplyModuleGroup();
    }

    public void SetCapacitorModules(int numberOfNewCapacitorModules, string orderNumber)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_Command_DcLink_CapacitorModulesChange", graph =>
        {
            var writable = graph.GetWriter(this.ReadOnlyDCLink);
            var capacitorModules = this.GetCapacitorModules().ToArray();
            // Adds or removes the difference. An equal count removes zero and returns early. The
            // change event is dispatched in every case.
            if(capacitorModules.Length < numberOfNewCapacitorModules)
            {
                var capacitorCountToAdd = numberOfNewCapacitorModules - capacitorModules.Length;
                AddCapacitorModulesInTransaction(writable, capacitorCountToAdd, orderNumber);
            }
            else
            {
                var capacitorCountToRemove = capacitorModules.Length - numberOfNewCapacitorModules;
                DeleteCapacitorModulesInTransaction(writable, capacitorModules, capacitorCountToRemove);
            }
            _graphChangeDispatcher.Dispatch(new CapacitorModuleCreatedOrRemoved(graph, this.ReadOnlyDCLink));
        });
    }

    private static void AddCapacitorModulesInTransaction(IExtensibleGroup dcLink, int capacitorCountToAdd, string orderNumber)
    {
        // A count below one adds nothing.
        if(capacitorCountToAdd < 1)
        {
            return;
        }

        var articleContainer = dcLink.GetContainers().FirstOrDefault(c => c.ContainerType == "CapacitorModule");
        if (articleContainer == null)
        {
            // The container is created together with the first module.
            articleContainer = dcLink.CreateContainer("CapacitorModule");
        }

        for(int i = 0; i < capacitorCountToAdd; i++)
        {
            var mlfb = ArticleWithQuantity.AddHyphens(orderNumber);
            var article = articleContainer.CreateArticle(mlfb);
            // The creation time sets the order used by GetCapacitorModules, and removal depends on
            // that order.
            article.StoreDateTime("CreationTime", DateTime.UtcNow);
        }
    }

    private static void DeleteCapacitorModulesInTransaction(IExtensibleGroup dcLink, ICapacitorModule[] capacitorModules, int capacitorCountToRemove)
    {
        var articleContainer = dcLink.GetContainers().FirstOrDefault(c => c.ContainerType == "CapacitorModule");
        if (articleContainer == null || capacitorCountToRemove < 1)
        {
            return;
        }

        // The newest modules are removed first. For example, with five modules and a target of
        // three, the two latest by creation time go. An emptied container is removed as well.
        var capacitorsToRemove = capacitorModules.TakeLast(capacitorCountToRemove).Select(x => x.Id).ToHashSet();
        var capacitorDevicesToRemove = articleContainer.GetArticles().Where(a => capacitorsToRemove.Contains(a.Id)).ToArray();
        articleContainer.Remove(capacitorDevicesToRemove);
        if (!articleContainer.GetArticles().Any())
        {
            dcLink.Remove(articleContainer);
        }
    }

    public IEnumerable<ICapacitorModule> GetCapacitorModules()
    {
        var containter = this.ReadOnlyDCLink.GetContainers().FirstOrDefault(c => c.ContainerType == "CapacitorModule");
        if (containter == null)
        {
            return [];
        }

        // Ordered by creation time, oldest first. With no container, the result is an empty
        // sequence.
        return containter.GetArticles().Select(article => new CapacitorModule(article)).OrderBy(elem => elem.CreationTime);
    }
}
