/*
 * Presents 24V consumer data for a DC link view and edits its consumer groups and terminal
 * adapters. Initialize subscribes to the strategy's ResultChanged event and initializes the state
 * machine. Each result then refreshes ConsumerGroups, Items and ConsumerBridgeInfos and raises
 * ConsumersChanged. Group generation, bridge regrouping and adapter edits flatten Items, call a
 * service or the _dcLink adapter, and save the outcome through _dcLink. Deinitialize removes the
 * subscription and deinitializes the state machine.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.DcLink24V;

public sealed class DcLink24VController : IDcLink24VController
{
    private readonly IDCLink _dcLink;
    private readonly IControllerStrategyWithResult<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>
        _controllerStrategy;

    private readonly IControllerStateMachine _controllerStateMachine;
    private readonly IServiceBase<Create24VGroupsInput, Create24VGroupsResult> _createGroupsService;

    private readonly IServiceBase<CreateConsumerGroupsFor24VBridgesInput, CreateConsumerGroupsFor24VBridgesResult>
        _createConsumerGroupsFor24vBridges;

    /// <summary>
    /// Consumers arrive as nested arrays, and most methods flatten them with SelectMany. Starting
    /// empty lets that flattening work before the first result arrives.
    /// </summary>
    private IReadOnlyCollection<ImmutableArray<DcLink24VConsumer>> _items =
        [];

    private IReadOnlyDictionary<string, ConsumerBridgeInfo> _consumerBridgeInfos =
        ImmutableDictionary<string, ConsumerBridgeInfo>.Empty;

    public DcLink24VController(IDCLink dcLink,
        IControllerStrategyWithResult<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult> controllerStrategy,
        IControllerStateMachine controllerStateMachine,
        IServiceBase<Create24VGroupsInput, Create24VGroupsResult> createGroupsService,
        IServiceBase<CreateConsumerGroupsFor24VBridgesInput, CreateConsumerGroupsFor24VBridgesResult>
            createConsumerGroupsFor24vBridges)
    {
        _dcLink = dcLink;
        _controllerStrategy = controllerStrategy;
        _controllerStateMachine = controllerStateMachine;
        _createGroupsService = createGroupsService;
        _createConsumerGroupsFor24vBridges = createConsumerGroupsFor24vBridges;
        // Starts empty so that reading ConsumerGroups before Initialize gives no groups rather
        // than null.
        ConsumerGroups = ImmutableDictionary<string, ImmutableArray<string>>.Empty;
    }

    public event EventHandler? ConsumersChanged;

    public IReadOnlyCollection<ImmutableArray<DcLink24VConsumer>> Items
    {
        get => _items;
        // Routing every assignment through this setter keeps IsChassis and IsCombi in step with
        // Items. Writing _items directly would leave both flags stale.
        private set
        {
            _items = value;
            UpdateIsChassisAndIsCombi();
        }
    }

    public IReadOnlyDictionary<string, ConsumerBridgeInfo> ConsumerBridgeInfos
    {
        get => _consumerBridgeInfos;
        private set => _consumerBridgeInfos = value;
    }

    public bool IsChassis { get; private set; }

    public bool IsCombi { get; private set; }

    public bool IsResetNecessary => _dcLink.GetIs24VResetNecessary();

    public IReadOnlyDictionary<string, ImmutableArray<string>> ConsumerGroups { get; private set; }

    public void Initialize()
    {
        // Subscribing before the state machine initializes means a result raised during that call
        // already reaches OnResultChanged.
        _controllerStrategy.ResultChanged += OnResultChanged;
        _controllerStateMachine.Initialize();
        ConsumerGroups = GetConsumerGroups();
    }

    public void Deinitialize()
    {
        _controllerStrategy.ResultChanged -= OnResultChanged;
        _controllerStateMachine.Deinitialize();
    }

    private void OnResultChanged(object? sender, EventArgs args)
    {
        // All three values are set before ConsumersChanged fires. Handlers therefore see groups,
        // items and bridge infos from the same refresh.
        ConsumerGroups = GetConsumerGroups();
        Items = _controllerStrategy.Result.Items;
        ConsumerBridgeInfos = _controllerStrategy.Result.ConsumerBridgeInfos;
        ConsumersChanged?.Invoke(this, EventArgs.Empty);
    }

    private Dictionary<string, ImmutableArray<string>> GetConsumerGroups()
    {
        // Merges the groups stored on the DC link with each control supply module's group and
        // drops groups with no consumer ids. ToDictionary throws if two groups share an
        // ArticleContainerId.
        var consumerGroups = GetCsmConsumerGroups();
        return _dcLink.Get24VConsumerGroups()
            .Concat(consumerGroups)
            .Where(x => x.ConsumerIds.Any())
            .ToDictionary(x => x.ArticleContainerId, x => x.ConsumerIds);
    }

    private IEnumerable<ConsumerGroup> GetCsmConsumerGroups()
    {
        var csmGroup = _dcLink.GetControlSupplyModuleGroup();
        if (csmGroup is null)
        {
            // A missing CSM group simply contributes no groups.
            return [];
        }

        return csmGroup.GetControlSupplyModules().Select(x => x.Get24VConsumerGroup());
    }

    private void UpdateIsChassisAndIsCombi()
    {
        var flatItems =
            Items.SelectMany(x => (IEnumerable<DcLink24VConsumer>)x).ToArray();
        // All is true on an empty sequence, so with no items IsChassis is true and IsCombi is
        // false.
        IsChassis = flatItems.All(x => x.TypeInfo.TypeOfConstruction.IsChassis());
        IsCombi = flatItems.Any(x => x.TypeInfo.TypeOfConstruction.IsCombi());
    }

    public bool HasGroups()
    {
        // Counts groups even when they have no consumer ids, unlike GetConsumerGroups, which
        // filters those out.
        return _dcLink.Get24VConsumerGroups().Any() ||
               GetCsmConsumerGroups().Any();
    }
    
    public void GenerateGroups()
    {
        var flatItems = Items
            .SelectMany(x => (IEnumerable<DcLink24VConsumer>)x);
        // Active interface modules and basic line filters are excluded before the groups are
        // generated and saved.
        var consumers = ImmutableArray.ToImmutableArray(flatItems.Where(IsNotAimOrBlf));
        var result = _createGroupsService.RequestSync(new Create24VGroupsInput { Consumers = consumers });
        _dcLink.SaveGeneratedConsumerGroups(result.ConsumerGroups);
    }

    private static bool IsNotAimOrBlf(DcLink24VConsumer arrangementItem)
    {
        // A null consumer or TypeInfo leaves both flags false, so such an entry counts as neither
        // and is kept.
        var isAim = arrangementItem?.TypeInfo?.MainType is ArrangementItemType.ActiveInterfaceModule;
        var isBlf = arrangementItem?.TypeInfo?.MainType is ArrangementItemType.BasicLineFilter;
        return !(isAim || isBlf);
    }

    public void DeleteGroups()
    {
        _dcLink.DeleteConsumerGroups();
    }

    public void Manage24VBridge(TwinBridgeId twinBridgeId, bool isMerge)
    {
        // Bridge regrouping sees the same consumers as GenerateGroups, minus those whose subtype
        // is Placeholder.
        var flatItems = Items
                            .SelectMany(x => (IEnumerable<DcLink24VConsumer>)x).ToArray()
                            .Where(IsNotAimOrBlf)
                            .Where(x => x.TypeInfo.SubType is not ClearanceType.Placeholder
                            )
                            .ToList()
                        ;
        var consumers = ImmutableArray.ToImmutableArray(flatItems);
        // The service receives the filtered consumers, the twin bridge and the merge flag. Its
        // groups are saved as edited groups, not generated ones.
        var result = _createConsumerGroupsFor24vBridges.RequestSync(new CreateConsumerGroupsFor24VBridgesInput
        {
            Consumers = consumers,
            TwinBridgeId = twinBridgeId,
            IsMerge = isMerge
        });
        _dcLink.SaveEditedConsumerGroups(result.ConsumerGroups);
    }

    public void AddAdapterOnTheLeft(ArrangementItem item)
    {
        // The adapter is added at the left position with null as the third argument;
        // AddAdapterOnTheRight does the same for the right.
        _dcLink.AddTerminalAdapter(item.Id, TerminalAdapterPosition.Left, null);
    }

    public void AddAdapterOnTheRight(ArrangementItem item)
    {
        _dcLink.AddTerminalAdapter(item.Id, TerminalAdapterPosition.Right, null);
    }

    public void ExchangeAdapterPosition(ArrangementItem item)
    {
        // A null item is ignored.
        if (item == null)
        {
            return;
        }

        var isCsm = item.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule;
        // Any position other than Left becomes Left. For example, Left becomes Right and Right
        // becomes Left.
        var newPosition = item.TerminalAdapterPosition == TerminalAdapterPosition.Left
            ? TerminalAdapterPosition.Right
            : TerminalAdapterPosition.Left;

        if (isCsm)
        {
            // CSM adapters are exchanged through the module found by the item's id; all other
            // items go through _dcLink.
            _dcLink.GetControlSupplyModuleGroup().GetControlSupplyModuleById(item.Id)
                .ExchangeTerminalAdapter(item.Id, newPosition);
            return;
        }

        _dcLink.ExchangeTerminalAdapter(item.Id, newPosition);
    }

    public void DeleteTerminalAdapter(ArrangementItem item)
    {
        var consumers = Items.SelectMany(x => (IEnumerable<DcLink24VConsumer>)x).ToArray();
        var specialModulesConsumerGroupIds = consumers
            .Where(x => x.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule)
            .Select(x => x.ConsumerGroupId)
            .ToHashSet();
        // First throws if item.Id is not among the flattened consumers. An adapter whose group
        // belongs to no CSM consumer is deleted through _dcLink directly.
        var adapsConsumerGroupId = consumers.First(x => x.Id == item.Id).ConsumerGroupId;
        if (!specialModulesConsumerGroupIds.Contains(adapsConsumerGroupId))
        {
            _dcLink.DeleteTerminalAdapter(item.Id);
            return;
        }

        // Single throws unless exactly one module owns the group. The result is null only when the
        // CSM group is null, which leads to the InvalidOperationException below.
        var csm = _dcLink.GetControlSupplyModuleGroup()
            ?.GetControlSupplyModules().Single(x => x.Get24VConsumerGroup().ArticleContainerId == adapsConsumerGroupId);
        if (csm is null)
        {
            throw new InvalidOperationException("No CSM found for consumer group " + adapsConsumerGroupId + ".");
        }

        csm.DeleteTerminalAdapter(item.Id);
    }
}
