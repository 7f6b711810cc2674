/*
 * Moves the 24V supply wiring of DC link groups in a project graph onto DcLink24V devices that
 * hold consumer-group containers. Each DC link group first gets a DcLink24V device and an
 * orderable terminal adapter container. GetDcLinks then runs the shared arrangement service and
 * splits the arranged items into groups, kept per group id in DcLink records that the later steps
 * share. Each power supply connection becomes a consumer-group container with a terminal adapter
 * article and a 24V network interface; that interface and its consumer group id go to the injected
 * callback, and combi slots, chassis articles and other group members are connected afterwards.
 * GetDcLinks needs the DcLink24V device, MigrateTerminalAdapters needs the orderable container
 * (both use Single), and CreateConsumerGroups only finds connections made by the terminal adapter
 * step.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.SizerCore.PowerSupply24V;

/// <summary>
/// This class is responsible for duplicating the necessary data for a seamless transition from Power Supply 24V / Terminal Adapter
/// to the new DcLink24V. This includes creating a DcLink24V for each Power Supply 24V. The TerminalAdapter on DcLink also need to be migrated
/// into ConsumerGroups of Type "DcLink24VConsumerGroup" in DcLink24V. Please note that the Terminal Adapters on global level would not be migrated into DcLink24Vs. 
/// They will remain as is.
/// </summary>
/// <remarks>
/// ReadOnlyProjectMigrator is already blocked from executing on a readonly project to prevent project modifications, so no need for a reappirance check for this migrator.
/// </remarks>
internal sealed class PowerSupply24VToDcLink24VMigrator
{
    /// <summary>
    /// Container types and graph property keys, matched as exact strings against what is stored in
    /// the graph, so their spelling must stay as it is.
    /// </summary>
    private const string ContainerType_DcLink24VConsumerGroup = "DcLink24VConsumerGroup";
    private const string ContainerType_DcLink24VOrderableTerminalAdapter = "DcLink24VOrderableTerminalAdapter";
    private const string ContainerType_LineModule = "LineModule";
    private const string ContainerType_BrakingModule = "BrakingModule";
    private const string ContainerType_PowerSupply24VTerminalAdapterOnDcLink = "TerminalAdapter";
    /// <summary>
    /// Order number given to every terminal adapter article this class creates, both inside
    /// consumer groups and in the orderable container.
    /// </summary>
    private const string TerminalAdapterMlfb = "6SL3162-2AA00-0AA0";
    private const string ConsumerGroupId = "ConsumerGroupId";
    private const string BaseTypeOrderNumber = "OrdNmb_Basetype";
    private const string NumberOfParallelConnections = "NumberOfParallelConnenctions";
    private const string DcLinkTierId = "DcLinkTierId";
    private const string IsCombiExternal = "IsCombiExternal";
    private const string ResetReason = "ResetReason";

    /// Serialized PowerSupply24VTierSplitting
    private const string Split = nameof(Split);
    /// Terminal Adapter ("Klemme") For DcLinks and Power Supply 24V
    private const string TerminalAdapterGraphProperty = "TerminalAdapter";
    /// <summary>
    /// An article counts as primary only when this property holds exactly the string "1".
    /// </summary>
    private const string PropertyName_IsPrimaryArticle = "isPrimaryArticle";
    private const string PropertyValue_IsPrimaryArticleTrue = "1";

    /// <summary>
    /// Property key under which each created terminal adapter or chassis article gets its UTC
    /// creation time.
    /// </summary>
    private const string CreationTime = nameof(CreationTime);

    private readonly IGraph _graph;
    private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IProject _project;
    private readonly Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement.ISS_GetDcLinkArrangement _arrangementService;
    private readonly Cyravex.Plugin.INameService _nameService;
    private readonly IDBAdapterForLineModules _dbAdapterForLineModule;
    private readonly ArrangementInputCollector _arrangementInputCollector;
    /// <summary>
    /// Receives each new 24V network interface together with the consumer group id it should be
    /// joined to; it is only called when that id is known.
    /// </summary>
    private readonly Action<ConnectionInfo> _addConnectionInfo;

    /// <summary>
    /// Connection type that links a DcLink24V consumer-group container to the article containers it
    /// supplies; Get24VConnections uses it to find those links again.
    /// </summary>
    private readonly Guid _dcLink24VTerminalAdapters = new("D874ACA6-2252-4D5F-9AEE-3A80116871FD");
    /// <summary>
    /// Connection type that links a power supply 24V to a DC link group; it carries the
    /// ConsumerGroupId, DcLinkTierId and Split properties read below.
    /// </summary>
    private readonly Guid _powerSupply24VDcLinkConnection = new("BF9E846E-FC56-45FE-AAF4-A44ACAFCAFAD");

    /// <summary>
    /// Compared against a tier split's ItemId; on a match the split is redirected to the DC link's
    /// braking module container.
    /// </summary>
    private readonly HashSet<string> BrakingModuleMlfbs = [
        
        "6SE70316EB872DA1",
        "6SE70327EB872DA1",
        "6SL31001AE310AB1",
        "6SL33001AE313AA0",
        "6SL33001AE325AA0",
        "6SL33001AE325BA0",
        "6SL33001AF313AA0",
        "6SL33001AF325AA0",
        "6SL33001AF325BA0",
        "6SL33001AH313AA0",
        "6SL33001AH325AA0",
        "6SL33001AH325BA0",
        "6SL34001AE310AA1"
    ];

    /// <summary>
    /// Per-DC-link state shared by all steps: the graph group, its DcLink24V device, the optional
    /// line module, the grouped arrangement and the braking module container id.
    /// </summary>
    [DebuggerDisplay("{" + nameof(Name) + "}")]
    private sealed class DcLink
    {
        public string Id => DcLinkGroup.Id;

        public string Name => DcLinkGroup.GetName();

        public required IExtensibleGroup DcLinkGroup { get; init; }

        public required IDevice DcLink24V { get; init; }

        /// <summary>
        /// Null when the group has no line module device or it has no base type order number, in
        /// which case no terminal adapter is counted as part of a line module.
        /// </summary>
        public required LineModule? LineModule { get; init; }

        /// <summary>
        /// Arranged items split into groups, each of which gets one terminal adapter; empty groups
        /// are already removed.
        /// </summary>
        public required IReadOnlyList<IReadOnlyList<ArrangementItem>> Arrangement { get; init; }

        /// <summary>
        /// Empty string when the group has no braking module container.
        /// </summary>
        public required string BrakingModuleId { get; init; }

        /// <summary>
        /// Cursor into Arrangement used by MigrateTerminalAdapters: each handled connection without
        /// a tier split takes the group at this index and moves it one step on.
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// Collects connections of the given type from every consumer-group container on the
        /// DcLink24V device, so it only sees what this class or earlier runs created there.
        /// </summary>
        public IEnumerable<ILogicalConnection> Get24VConnections(Guid connectionTypeId) =>
            DcLink24V.GetContainers()
                .Where(x => x.ContainerType == ContainerType_DcLink24VConsumerGroup)
                .SelectMany(x => x.GetLogicalConnections(connectionTypeId));
    }

    /// <summary>
    /// ParallelConnections is a mutable budget: MigrateTerminalAdapters lowers it by one for each
    /// connection it marks as belonging to the line module.
    /// </summary>
    private sealed class LineModule
    {
        public string ArticleContainerId { get; init; } = string.Empty;
        public int ParallelConnections { get; set; }
    }

    /// <summary>
    /// DcLinkTierId as stored in JSON: Base is compared with the DC link group id, and Extra is the
    /// tier key that MigrateCombis looks up as "0" or "1".
    /// </summary>
    private sealed record GraphId(string Base, string Extra);

    /// <summary>
    /// Deserialized from a connection's Split property; ItemId names the arrangement item the
    /// terminal adapter is attached to.
    /// </summary>
    private sealed record TierSplit
    {
        public string DcLinkId { get; init; } = string.Empty;
        public string ItemId { get; set; } = string.Empty;
        public (int X, int Y) Position { get; init; }
    }

    /// <summary>
    /// Serialized to JSON and stored on a terminal adapter connection under the TerminalAdapter
    /// property.
    /// </summary>
    private sealed record TerminalAdapter(
        TerminalAdapterPosition Position,
        bool BelongsToLineModule);

    private enum TerminalAdapterPosition
    {
        UNKNOWN = 0,
        Left,
        Right,
    }

    public PowerSupply24VToDcLink24VMigrator(
        IGraph graph,
        Shared.Project.Infrastructure.Adapter.Interfaces.IProject project,
        Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement.ISS_GetDcLinkArrangement arrangementService,
        Cyravex.Plugin.INameService nameService,
        IDBAdapterForLineModules dbAdapterForLineModule,
        ArrangementInputCollector arrangementInputCollector,
        Action<ConnectionInfo> addConnectionInfo)
    {
        _graph = graph;
        _project = project;
        _arrangementService = arrangementService;
        _nameService = nameService;
        _dbAdapterForLineModule = dbAdapterForLineModule;
        _arrangementInputCollector = arrangementInputCollector;
        _addConnectionInfo = addConnectionInfo;
    }

    /// <summary>
    /// Gets the write version info from the graph once and uses one factory for all groups; new
    /// devices take the group's name.
    /// </summary>
    private void CreateDcLink24VDevicesAndTerminalAdapterContainers(IEnumerable<IExtensibleGroup> dcLinks)
    {
        IWriteVersionInfo versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(_graph);
        var factory = new DcLink24VDeviceFactory(_nameService, versionInfo);

        foreach (var dcLink24V in dcLinks)
        {
            // There could be already created DcLink24V devices in the graph from the frontend.
            if (dcLink24V.GetDevices().Any(x => x.IsDcLink24V()) == false)
            {
                factory.CreateDevice(dcLink24V, dcLink24V.GetName());
            }

            CreateTerminalAdapterContainerIfNeeded(dcLink24V);
        }
    }

    /// <summary>
    /// Checks for an existing container first, so calling it more than once still leaves one
    /// orderable container, which MigrateTerminalAdapters later looks up with Single.
    /// </summary>
    private static void CreateTerminalAdapterContainerIfNeeded(IExtensibleGroup dcLink)
    {
        // This container has to exist regardless if the project is new or is being migrated.
        var existingContainer = dcLink.GetContainers().Any(c =>
            c.ContainerType == ContainerType_DcLink24VOrderableTerminalAdapter);

        if (!existingContainer)
        {
            dcLink.CreateContainer(ContainerType_DcLink24VOrderableTerminalAdapter);
        }
    }

    /// <summary>
    /// For each DcLink group, collect the arrangement using the same services as the
    /// frontend (<see cref="ArrangementInputCollector"/> → <see cref="ISS_GetDcLinkArrangement"/>)
    /// and group the arranged items.
    /// </summary>
    private Dictionary<string, DcLink> GetDcLinks(IEnumerable<IExtensibleGroup> dcLinkGroups)
    {
        // Keyed by DC link group id; Add throws if two groups share an id.
        var migratedDcLinks = new Dictionary<string, DcLink>(dcLinkGroups.Count());

        foreach (var dcLinkGroup in dcLinkGroups)
        {
            // The project view of the same DC link supplies the arrangement inputs and order data.
            var dcLink = _project.GetDCLinkById(dcLinkGroup.Id);

            // Gather input from all registered collectors.
            var itemInputs = _arrangementInputCollector.GetItemInputs(dcLink).ToArray();
            var arrangementOrderData = dcLink.GetArrangementOrderData().ToArray();
            var dataForDcLink = _arrangementInputCollector.GetDataForDcLink(dcLink.Id);

            // Call the shared arrangement algorithm.
            var arrangementResult = _arrangementService.RequestSync(
                new GetDcLinkArrangementInput(itemInputs, arrangementOrderData, dataForDcLink, true, false));

            var devices = dcLinkGroup.GetDevices().ToArray();
            // Single throws when the group has no DcLink24V device or has more than one, so the
            // device-creation step must have run before.
            var dcLink24V = devices.Single(x => x.IsDcLink24V());

            // Odd-numbered rows get a splitter in front so that each new row starts a new group.
            // For example, rows [[A,B],[C,D]] flatten to A,B,Splitter,C,D and group to
            // [[A,B],[C,D]]; if B has a terminal adapter position the result is [[A],[B],[C,D]].
            migratedDcLinks.Add(dcLinkGroup.Id, new()
            {
                DcLinkGroup = dcLinkGroup,
                DcLink24V = dcLink24V,
                LineModule = GetLineModule(devices),
                BrakingModuleId = GetBrakingModuleId(dcLinkGroup),
                Arrangement = arrangementResult.ArrangedItems
                    .SelectMany((row, rowIndex) => rowIndex % 2 == 0 ? row : row.Prepend(CreateSplitter()))
                    .Aggregate(
                        new List<List<ArrangementItem>> { new() },
                        GroupArrangementItems)
                    .Where(group => group.Count > 0)
                    .ToList()
            });
        }

        return migratedDcLinks;
    }

    /// <summary>
    /// Returns null when there is no line module device or when it has no stored base type order
    /// number.
    /// </summary>
    private static LineModule? GetLineModule(IEnumerable<IDevice> devices)
    {
        var lineModule = devices.FirstOrDefault(x => x.IsLineModule());

        if (lineModule is null)
        {
            return null;
        }

        int? parallelConnections = lineModule.RestoreInt(NumberOfParallelConnections);
        if (string.IsNullOrEmpty(lineModule.RestoreString(BaseTypeOrderNumber)))
        {
            return null;
        }

        // First throws when the line module device has no container of type LineModule.
        return new LineModule()
        {
            ArticleContainerId = lineModule.GetContainers().First(x => x.ContainerType == ContainerType_LineModule).Id,
            ParallelConnections = parallelConnections ?? 1
        };
    }

    /// <summary>
    /// Uses the first braking module container of the group, or an empty string when there is none.
    /// </summary>
    private static string GetBrakingModuleId(IExtensibleGroup dcLinkGroups) =>
        dcLinkGroups.GetContainers()
            .FirstOrDefault(x => x.ContainerType == ContainerType_BrakingModule)?.Id ?? string.Empty;

    /// <summary>
    /// Marker item that GroupArrangementItems treats as a group break; it never ends up inside a
    /// group.
    /// </summary>
    private static ArrangementItem CreateSplitter() => new()
    {
        Name = "Splitter",
        TypeInfo = new()
        {
            MainType = ArrangementItemType.Splitter
        },
    };

    /// <summary>
    /// Do not migrate items grouped by spans, so we need to group them appropriately.
    /// </summary>
    private static List<List<ArrangementItem>> GroupArrangementItems(List<List<ArrangementItem>> groups, ArrangementItem item)
    {
        if (item.TypeInfo.SubType is ClearanceType.Span)
        {
            return groups;
        }

        if (IsBegginingOfANewGroup(item))
        {
            // Splitters and clearances close the current group and are not part of the next one.
            groups.Add([]);
        }
        else if (item.TerminalAdapterPosition.HasValue)
        {
            // Most TAs on the UI are in fact on the left side of it, but there are some components with just one connector. 
            // These final component drawings have them on the left, however in arrangement they are being shifted to the right one.
            // So this extra highest-level group is needed.
            groups.Add([item]);
        }
        else
        {
            // Ordinary items join the current group, which may be the one opened by a terminal
            // adapter item.
            groups[^1].Add(item);
        }

        return groups;
    }

    /// <summary>
    /// Clearances and splitters start a new group unless they are spans; GroupArrangementItems has
    /// already dropped spans at this point.
    /// </summary>
    private static bool IsBegginingOfANewGroup(ArrangementItem item) => item.TypeInfo is
    {
        MainType: ArrangementItemType.Clearance or ArrangementItemType.Splitter
    }
    and not { SubType: ClearanceType.Span };

    /// <summary>
    /// Only DC links that have chassis items are handled here; all chassis items of one DC link
    /// share the consumer group of its first power supply connection.
    /// </summary>
    private void CreateChassis24VPorts(IReadOnlyDictionary<string, DcLink> dcLinks)
    {
        foreach (var dcLink in dcLinks.Values)
        {
            var chassisItems = dcLink.Arrangement.SelectMany(x => x)
                .Where(x => x.TypeInfo.TypeOfConstruction.IsChassis())
                .ToArray();

            if (chassisItems.Any() == false)
            {
                continue;
            }

            string consumerGroupId = GetConnectedConsumerGroupId(dcLink);

            foreach (var chassisItem in chassisItems)
            {
                MigrateChassisItem(chassisItem, consumerGroupId);
            }
        }
    }

    /// <summary>
    /// Reads ConsumerGroupId from the first power supply connection on the group; returns an empty
    /// string if there is none.
    /// </summary>
    private string GetConnectedConsumerGroupId(DcLink dcLink)
    {
        var connectionXD = dcLink.DcLinkGroup.GetLogicalConnections(_powerSupply24VDcLinkConnection).FirstOrDefault();
        
        string consumerGroupId = string.Empty;
        
        if (connectionXD is not null)
        {
            consumerGroupId = connectionXD.RestoreString(ConsumerGroupId);
        }

        return consumerGroupId;
    }

    /// <summary>
    /// Converter items are looked up as groups and take the primary articles of their motor module
    /// device; line module items are looked up as article containers and take the qualifying
    /// articles of their device. Any other main type, or a missing device, adds nothing.
    /// </summary>
    private void MigrateChassisItem(ArrangementItem item, string consumerGroupId)
    {
        IEnumerable<IArticle> chassisArticles = [];

        if (item.TypeInfo.MainType is ArrangementItemType.Converter)
        {
            // Motor Module
            var motorModuleDevice = _graph.GetGroup(item.Id).GetDevices()
                .FirstOrDefault(x => x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString());
            if (motorModuleDevice is null)
            {
                return;
            }

            chassisArticles = motorModuleDevice.GetAllArticles().Where(IsRelevantChassisMotorModuleArticle).ToArray();
        }
        else if (item.TypeInfo.MainType is ArrangementItemType.LineModule)
        {
            // Line Module
            var article = _graph.GetArticleContainer(item.Id);
            var device = article?.GetDevice();

            if (device is null)
            {
                return;
            }

            chassisArticles = device.GetAllArticles().Where(IsRelevantChassisLineModuleArticle).ToArray();
        }

        foreach (var article in chassisArticles)
        {
            // An existing network interface means the article was handled before, so running again
            // does not add a second port.
            if (article.GetNetworkInterfaces().Any())
            {
                continue; // Already migrated, nothing more to do.
            }

            article.StoreDateTime(CreationTime, TimeProvider.System.GetUtcNow().UtcDateTime);

            var networkInterface = article.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            // Without a consumer group id the port is still created but is not handed to the
            // connection callback.
            if (!string.IsNullOrEmpty(consumerGroupId))
            {
                _addConnectionInfo(new ConnectionInfo(consumerGroupId, networkInterface));
            }
        }
    }

    /// <summary>
    /// Motor module articles qualify only when marked primary.
    /// </summary>
    private static bool IsRelevantChassisMotorModuleArticle(IReadOnlyArticle article)
    {
        return article.RestoreString(PropertyName_IsPrimaryArticle) == PropertyValue_IsPrimaryArticleTrue;
    }

    /// <summary>
    /// Line module articles qualify when they are primary, or when their order number has active
    /// interface module data with a 24V electronics current consumption.
    /// </summary>
    private bool IsRelevantChassisLineModuleArticle(IReadOnlyArticle article)
    {
        if (article.RestoreString(PropertyName_IsPrimaryArticle) == PropertyValue_IsPrimaryArticleTrue)
        {
            return true;
        }

        string? orderNumber = article.ConstructOneArticle()?.OrderNumber;
        ActiveInterfaceModuleData? data = _dbAdapterForLineModule.GetActiveInterfaceModule(orderNumber);

        return data is not null && data.ElectronicsCurrentConsumption24V.HasValue;
    }

    /// <summary>
    /// Handles DC links that contain a combi item: an internal container for tier "0" and, when
    /// needed, an external container for tier "1".
    /// </summary>
    private void MigrateCombis(IReadOnlyDictionary<string, DcLink> dcLinks)
    {
        foreach (var dcLink in dcLinks.Values.Where(x => x.Arrangement
            .Any(row => row.Any(item => item.TypeInfo.TypeOfConstruction.IsCombi()))).ToArray())
        {
            // First throws if the project DC link has no line module.
            var lineModule = _project.GetDCLinkById(dcLink.Id).GetLineModules().First();
            // Maps each power supply connection's tier key (Extra) to its consumer group id;
            // ToDictionary throws if two connections share a tier key, and Deserialize results are
            // used without a null check.
            var dcLinkTierIdToConsumerGroupIDDictionary = dcLink.DcLinkGroup
                .GetLogicalConnections(_powerSupply24VDcLinkConnection)
                .Select(x =>
                {
                    string id = x.RestoreString(ConsumerGroupId);
                    var dcLinkTierId = JsonConvert.DeserializeObject<GraphId>(x.RestoreString(DcLinkTierId));
                    return (id, dcLinkTierId.Extra);
                }).ToDictionary(x => x.Extra, x => x.id);

            var interanlSlots = lineModule.GetPersistedCombiAssignmentSlots().ToArray();

            // The internal LineModule TA is augmented with this combi member
            var internalIds = interanlSlots.Where(x => x.Type.IsInternal()).Select(x => x.SelectedAxisId);
            // The line module article container, when present, is placed in front of the internal
            // slot axes.
            var connectableIds = (dcLink.LineModule is null
                    ? internalIds
                    : internalIds.Prepend(dcLink.LineModule.ArticleContainerId))
                .ToArray();

            var networkInterface = CreateConfigurationForCombi(dcLink, connectableIds, false);
            
            // A container is created even when no tier "0" connection exists; only the callback
            // call is skipped.
            if (dcLinkTierIdToConsumerGroupIDDictionary.TryGetValue("0", out string consumerGroupId))
            {
                _addConnectionInfo(new ConnectionInfo(consumerGroupId, networkInterface));
            }

            // In case of combis only LM slots that are not internal can be used as external
            var connectableExternalIds = interanlSlots
                .Where(x => x.Type.IsExpansion()).Select(x => x.SelectedAxisId);
            
            // Braking relay joins the external set
            if (!string.IsNullOrEmpty(dcLink.BrakingModuleId))
            {
                connectableExternalIds = connectableExternalIds.Append(dcLink.BrakingModuleId);
            }

            // Materialized so that Any and the connect loop do not enumerate the chain twice.
            connectableExternalIds = connectableExternalIds.ToArray();

            // The external container is only created when there is at least one expansion slot
            // axis or a braking module.
            if (connectableExternalIds.Any())
            {
                var networkInterfaceExternal = CreateConfigurationForCombi(dcLink, connectableExternalIds, true);
                if (dcLinkTierIdToConsumerGroupIDDictionary.TryGetValue("1", out consumerGroupId))
                {
                    _addConnectionInfo(new ConnectionInfo(consumerGroupId, networkInterfaceExternal));
                }
            }
        }
    }

    /// <summary>
    /// Creates a consumer group with its own terminal adapter port and connects every given id to
    /// it; only external containers get the IsCombiExternal flag stored, internal ones leave it
    /// unset.
    /// </summary>
    private INetworkInterface CreateConfigurationForCombi(
        DcLink dcLink,
        IEnumerable<string> connectableIds,
        bool isExternal)
    {
        var (container, networkInterface) = CreateContainerAndPort(dcLink.DcLink24V);

        if (isExternal)
        {
            container.StoreBool(IsCombiExternal, isExternal);
        }

        var dcLink24VWrapper = new LogicalConnectionWrapper(container, _dcLink24VTerminalAdapters);

        foreach (var id in connectableIds)
        {
            dcLink24VWrapper.Connect(_graph, id);
        }

        return networkInterface;
    }

    /// <summary>
    /// Creates one consumer-group container per valid power supply connection, attached to a tier
    /// split item or to the next arrangement group.
    /// </summary>
    private void MigrateTerminalAdapters(IReadOnlyDictionary<string, DcLink> dcLinks)
    {
        // This is the first migration step, so ATs are guaranteed to be on DcLinks.
        var connectionInDcLinks = GetPowerSupply24VConnections().ToArray();

        foreach (var connection in connectionInDcLinks)
        {
            // Skips connections whose DcLinkTierId base does not name the target group, including
            // ones whose tier id deserializes to null.
            if (JsonConvert.DeserializeObject<GraphId>(connection.RestoreString(DcLinkTierId))?.Base != connection.Target.Id)
            {
                continue;
            }

            // The indexer throws if the connection targets a group that was not passed in.
            var dcLink = dcLinks[connection.Target.Id];
            if (dcLink.Arrangement.Count == 0)
            {
                continue;
            }

            bool terminalAdapterBelongsToLineModule = false;

            // The first ParallelConnections connections of a DC link are counted as line module
            // terminal adapters; for example, a count of 2 marks the first two and leaves the
            // third to be ordered separately. The count is taken before the checks below that may
            // skip the connection.
            if (dcLink.LineModule is { ParallelConnections: not 0 })
            {
                terminalAdapterBelongsToLineModule = true;
                dcLink.LineModule.ParallelConnections -= 1;
            }

            // A tier split pins the terminal adapter to a specific item; without one the
            // connections take groups in order.
            if (TryGetTierSplit(connection, out var spit))
            {
                // PS24V & Tier Split - Find the matching ArrangementItem
                if (!dcLink.Arrangement.Any(group => group.Any(item => item.Id == spit?.ItemId)))
                {
                    continue;
                }

                // A split ItemId that matches a braking module order number resolves to the
                // braking module container id.
                string articleContainerId = GetArrangementItemId(dcLink, spit);
                var (container, networkInterface) = CreateContainerAndPort(dcLink.DcLink24V);

                string consumerGroupId = connection.RestoreString(ConsumerGroupId);
                _addConnectionInfo(new ConnectionInfo(consumerGroupId, networkInterface));

                var dcLink24VWrapper = new LogicalConnectionWrapper(container, _dcLink24VTerminalAdapters);
                dcLink24VWrapper.Connect(
                    _graph,
                    articleContainerId,
                    configureConnection: SetTerminalAdapter(belongsToLineModule: terminalAdapterBelongsToLineModule));
            }
            else
            {
                // PS24V & No-Tier Split
                var item = dcLink.Arrangement[dcLink.GroupIndex][0];

                // Chassis and combi groups are not advanced here, so GroupIndex stays on them for
                // the next connection.
                if (item.TypeInfo.TypeOfConstruction.IsChassis() || item.TypeInfo.TypeOfConstruction.IsCombi())
                {
                    continue; // They are handled separetly.
                }

                string articleContainerId = GetArrangementItemId(dcLink, item);
                var (container, networkInterface) = CreateContainerAndPort(dcLink.DcLink24V);

                string consumerGroupId = connection.RestoreString(ConsumerGroupId);
                _addConnectionInfo(new ConnectionInfo(consumerGroupId, networkInterface));

                var dcLink24VWrapper = new LogicalConnectionWrapper(container, _dcLink24VTerminalAdapters);
                dcLink24VWrapper.Connect(
                    _graph,
                    articleContainerId,
                    configureConnection: SetTerminalAdapter(belongsToLineModule: terminalAdapterBelongsToLineModule));

                // Only this branch moves the cursor, so tier split connections do not use up
                // groups.
                dcLink.GroupIndex += 1;
            }

            // Single needs exactly one orderable container on the target group, which
            // CreateTerminalAdapterContainerIfNeeded provides.
            if (terminalAdapterBelongsToLineModule is false)
            {
                // Terminal adapters that do not belong to the line module are ordered separately.
                _graph.GetWriter(connection.Target as IReadOnlyExtensibleGroup).GetContainers()
                    .Single(x => x.ContainerType == ContainerType_DcLink24VOrderableTerminalAdapter)
                    .CreateArticle(TerminalAdapterMlfb);
            }
        }
    }

    /// <summary>
    /// Connections of Power Supply 24Vs to DcLinks, without the Power Supply 24Vs that were reset.
    /// </summary>
    private IEnumerable<ILogicalConnection> GetPowerSupply24VConnections() =>
        _graph.GetDevices()
            .Where(x => x.IsPowerSupply24V())
            .Where(x => x.RestoreBool(ResetReason).GetValueOrDefault() is false)
            .SelectMany(x => x.GetLogicalConnections(_powerSupply24VDcLinkConnection));

    /// <summary>
    /// The article uses CreateForeignArticle with the terminal adapter order number, gets a 24V
    /// network interface and a UTC creation time.
    /// </summary>
    private static (IArticleContainer Container, INetworkInterface NetworkInterface) CreateContainerAndPort(IDevice dcLink24V)
    {
        var container = dcLink24V.CreateContainer(ContainerType_DcLink24VConsumerGroup);
        var article = container.CreateForeignArticle(TerminalAdapterMlfb);
        var networkInterface = article.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
        article.StoreDateTime(CreationTime, TimeProvider.System.GetUtcNow().UtcDateTime);

        return (container, networkInterface);
    }

    /// <summary>
    /// Returns false when the Split property is empty or deserializes to null; invalid JSON throws
    /// from the serializer.
    /// </summary>
    private static bool TryGetTierSplit(
        ILogicalConnection connection,
        [NotNullWhen(true)] out TierSplit? tierSplit)
    {
        tierSplit = null;

        string? serializedSplit = connection.RestoreString(Split);
        if (string.IsNullOrEmpty(serializedSplit))
        {
            return false;
        }

        var split = JsonConvert.DeserializeObject<TierSplit>(serializedSplit);
        if (split is null)
        {
            return false;
        }

        tierSplit = split;
        return true;
    }

    /// <summary>
    /// Every terminal adapter created here is recorded at the Left position; only the line module
    /// flag varies.
    /// </summary>
    private static Action<ILogicalConnection> SetTerminalAdapter(bool belongsToLineModule)
    {
        return connection =>
        {
            string serialized = JsonConvert.SerializeObject(
                new TerminalAdapter(TerminalAdapterPosition.Left, belongsToLineModule));

            connection.StoreString(TerminalAdapterGraphProperty, serialized);
        };
    }

    /// <summary>
    /// Skips DC links with combi or chassis items, since those are wired by MigrateCombis and
    /// CreateChassis24VPorts, and DC links that have no terminal adapter connections yet.
    /// </summary>
    private void CreateConsumerGroups(IReadOnlyDictionary<string, DcLink> dcLinks2)
    {
        foreach (var dcLink in dcLinks2.Values
                     .Where(dcLink => dcLink.Arrangement.Any(group => group.Any(item => item.TypeInfo.TypeOfConstruction.IsCombi() || item.TypeInfo.TypeOfConstruction.IsChassis())) == false)
                     .Where(dcLink => dcLink.Get24VConnections(_dcLink24VTerminalAdapters).Any())
                     .ToArray())
        {
            foreach (var group in dcLink.Arrangement)
            {
                ConnectGroupItemsToGroups(dcLink, group);
            }
        }
    }

    /// <summary>
    /// Finds the consumer group whose connection targets the group's first item and connects the
    /// other items to that same container; a group without such a connection is left alone.
    /// </summary>
    private void ConnectGroupItemsToGroups(DcLink dcLink, IReadOnlyList<ArrangementItem> group)
    {
        var containerConnection = dcLink.Get24VConnections(_dcLink24VTerminalAdapters)
            .FirstOrDefault(x => x.Target.Id == GetArrangementItemId(dcLink, group[0]));

        if (containerConnection is null)
        {
            return;
        }

        // The connection's Source is the consumer-group container made in MigrateTerminalAdapters.
        var wrapper = new LogicalConnectionWrapper(_graph.GetArticleContainer(containerConnection.Source.Id), _dcLink24VTerminalAdapters);

        // The above already connects the first entry, skip it on this loop.
        for (int i = 1; i < group.Count; i++)
        {
            string id = GetArrangementItemId(dcLink, group[i]);
            wrapper.Connect(_graph, id);
        }
    }

    /// <summary>
    /// Braking module items are replaced by the DC link's braking module container id; other items
    /// keep their own id.
    /// </summary>
    private static string GetArrangementItemId(DcLink dcLink, ArrangementItem item)
    {
        string id = item.Id;

        if (item.TypeInfo.MainType is ArrangementItemType.BrakingModule)
        {
            id = dcLink.BrakingModuleId;
        }

        return id;
    }

    /// <summary>
    /// Same mapping for tier splits, but it is based on the order-number set because a split only
    /// stores ItemId.
    /// </summary>
    private string GetArrangementItemId(DcLink dcLink, TierSplit split)
    {
        string id = split.ItemId;

        if (BrakingModuleMlfbs.Contains(split.ItemId))
        {
            id = dcLink.BrakingModuleId;
        }

        return id;
    }

    /// <summary>
    /// Removes every container of the TerminalAdapter type from each migrated group, so it has to
    /// run after the steps that read the arrangement and connections.
    /// </summary>
    private void RemoveOldTerminalAdaptersFromDcLinks(IReadOnlyDictionary<string, DcLink> dcLinks)
    {
        foreach (string key in dcLinks.Keys)
        {
            var dcLink = _graph.GetExtensibleGroup(key);
            var containers = dcLink.GetContainers().Where(x => x.ContainerType == ContainerType_PowerSupply24VTerminalAdapterOnDcLink).ToArray();
            dcLink.Remove(containers);
        }
    }
}
